using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
/// <summary>
/// One row of ZUPRGHDM, the programs.
/// </summary>
public class ZUPRGHDMEntity : EntityObject
{
	private string _UID_CODE = ""; 
	[AttributeMapping(TableName="ZUPRGHDM",ColumnName="UID_CODE")]
 	public string UID_CODE
	{
		get{return _UID_CODE;} 
		set{_UID_CODE = value;} 
	}
}
}
