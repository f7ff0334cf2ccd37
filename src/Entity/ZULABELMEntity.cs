using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
/// <summary>
/// One row of ZULABELM, the labels.
/// </summary>
public class ZULABELMEntity : EntityObject
{
	private string _LABEL_ID = ""; 
	[AttributeMapping(TableName="ZULABELM",ColumnName="LABEL_ID")]
 	public string LABEL_ID
	{
		get{return _LABEL_ID;} 
		set{_LABEL_ID = value;} 
	}
}
}
