/*
 * Maps one ZNCDFTBM row onto typed properties, each backed by a field with a default and tagged
 * with the table and column it comes from. StreamContext reads these attributes by reflection. It
 * builds its SELECT, INSERT and UPDATE column lists from them and sets properties from query
 * results by column name. TableOf takes the table from the first mapped property it finds, so
 * every attribute here has to name the same table. The field defaults are what a new, unloaded
 * entity holds and what gets inserted when nothing is set.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
/// <summary>
/// One row of ZNCDFTBM, the custom field definitions of each program.
/// </summary>
public class ZNCDFTBMEntity : EntityObject
{
	private string _UID_CODE = ""; 
	/// <summary>
	/// Load looks up each result column in a dictionary keyed by ColumnName, so a misspelt name
	/// throws there, and two properties sharing one ColumnName make the dictionary build throw.
	/// </summary>
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="UID_CODE")]
 	public string UID_CODE
	{
		get{return _UID_CODE;} 
		set{_UID_CODE = value;} 
	}
	private string _CDF_CLASS_CODE = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="CDF_CLASS_CODE")]
 	public string CDF_CLASS_CODE
	{
		get{return _CDF_CLASS_CODE;} 
		set{_CDF_CLASS_CODE = value;} 
	}
	/// <summary>
	/// ZZCDF returns a program's definitions sorted by this value.
	/// </summary>
	private int _ORDINAL = 0; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ORDINAL")]
 	public int ORDINAL
	{
		get{return _ORDINAL;} 
		set{_ORDINAL = value;} 
	}
	private string _CDF_CODE = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="CDF_CODE")]
 	public string CDF_CODE
	{
		get{return _CDF_CODE;} 
		set{_CDF_CODE = value;} 
	}
	private string _CDF_NAME01 = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="CDF_NAME01")]
 	public string CDF_NAME01
	{
		get{return _CDF_NAME01;} 
		set{_CDF_NAME01 = value;} 
	}
	private string _CDF_TP_CODE = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="CDF_TP_CODE")]
 	public string CDF_TP_CODE
	{
		get{return _CDF_TP_CODE;} 
		set{_CDF_TP_CODE = value;} 
	}
	private string _CDF_DEFAULT = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="CDF_DEFAULT")]
 	public string CDF_DEFAULT
	{
		get{return _CDF_DEFAULT;} 
		set{_CDF_DEFAULT = value;} 
	}
	/// <summary>
	/// SQLite hands integers back as Int64, and FromDb narrows them to int with Convert.ChangeType,
	/// so a value past int range throws an OverflowException.
	/// </summary>
	private int _CDF_LENGTH = 0; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="CDF_LENGTH")]
 	public int CDF_LENGTH
	{
		get{return _CDF_LENGTH;} 
		set{_CDF_LENGTH = value;} 
	}
	private int _DECIMAL_POINT = 0; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="DECIMAL_POINT")]
 	public int DECIMAL_POINT
	{
		get{return _DECIMAL_POINT;} 
		set{_DECIMAL_POINT = value;} 
	}
	private string _LABEL_ID = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="LABEL_ID")]
 	public string LABEL_ID
	{
		get{return _LABEL_ID;} 
		set{_LABEL_ID = value;} 
	}
	/// <summary>
	/// ZZCDF reads this column under the alias STATUS_CODE, so callers of ZZCDFS look it up under
	/// that name.
	/// </summary>
	private string _STAGEU_STATUS = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="STAGEU_STATUS")]
 	public string STAGEU_STATUS
	{
		get{return _STAGEU_STATUS;} 
		set{_STAGEU_STATUS = value;} 
	}
	/// <summary>
	/// ToDb stores true as 1 and false as 0; on reading, FromDb treats any non-zero integer as
	/// true.
	/// </summary>
	private bool _CDF_USAGE = false; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="CDF_USAGE")]
 	public bool CDF_USAGE
	{
		get{return _CDF_USAGE;} 
		set{_CDF_USAGE = value;} 
	}
	private bool _COLUMN_NULLABLE = false; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="COLUMN_NULLABLE")]
 	public bool COLUMN_NULLABLE
	{
		get{return _COLUMN_NULLABLE;} 
		set{_COLUMN_NULLABLE = value;} 
	}
	/// <summary>
	/// DateTime.MinValue is written as NULL. A NULL read back becomes default(DateTime), which is
	/// MinValue again, so an unset date survives a round trip unchanged.
	/// </summary>
	private DateTime _ZADD_DATE = DateTime.MinValue; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZADD_DATE")]
 	public DateTime ZADD_DATE
	{
		get{return _ZADD_DATE;} 
		set{_ZADD_DATE = value;} 
	}
	private string _ZADD_USER = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZADD_USER")]
 	public string ZADD_USER
	{
		get{return _ZADD_USER;} 
		set{_ZADD_USER = value;} 
	}
	private DateTime _ZCHG_DATE = DateTime.MinValue; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZCHG_DATE")]
 	public DateTime ZCHG_DATE
	{
		get{return _ZCHG_DATE;} 
		set{_ZCHG_DATE = value;} 
	}
	private string _ZCHG_USER = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZCHG_USER")]
 	public string ZCHG_USER
	{
		get{return _ZCHG_USER;} 
		set{_ZCHG_USER = value;} 
	}
	/// <summary>
	/// When ZZDataPermission.AccessCondition finds a non-empty SECURITY_CODE1 for the user, it adds
	/// ZSECURITY_CODE1 = that code to the condition, which limits the user to matching rows. Codes
	/// 2 to 6 follow the same pattern.
	/// </summary>
	private string _ZSECURITY_CODE1 = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZSECURITY_CODE1")]
 	public string ZSECURITY_CODE1
	{
		get{return _ZSECURITY_CODE1;} 
		set{_ZSECURITY_CODE1 = value;} 
	}
	private string _ZSECURITY_CODE2 = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZSECURITY_CODE2")]
 	public string ZSECURITY_CODE2
	{
		get{return _ZSECURITY_CODE2;} 
		set{_ZSECURITY_CODE2 = value;} 
	}
	private string _ZSECURITY_CODE3 = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZSECURITY_CODE3")]
 	public string ZSECURITY_CODE3
	{
		get{return _ZSECURITY_CODE3;} 
		set{_ZSECURITY_CODE3 = value;} 
	}
	private string _ZSECURITY_CODE4 = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZSECURITY_CODE4")]
 	public string ZSECURITY_CODE4
	{
		get{return _ZSECURITY_CODE4;} 
		set{_ZSECURITY_CODE4 = value;} 
	}
	private string _ZSECURITY_CODE5 = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZSECURITY_CODE5")]
 	public string ZSECURITY_CODE5
	{
		get{return _ZSECURITY_CODE5;} 
		set{_ZSECURITY_CODE5 = value;} 
	}
	private string _ZSECURITY_CODE6 = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZSECURITY_CODE6")]
 	public string ZSECURITY_CODE6
	{
		get{return _ZSECURITY_CODE6;} 
		set{_ZSECURITY_CODE6 = value;} 
	}
	private int _ZSECURITY_RIGHT = 0; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="ZSECURITY_RIGHT")]
 	public int ZSECURITY_RIGHT
	{
		get{return _ZSECURITY_RIGHT;} 
		set{_ZSECURITY_RIGHT = value;} 
	}
}
}
