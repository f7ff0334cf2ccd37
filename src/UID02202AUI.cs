/*
 * Drives a web page that reads and writes one ZNCDFTBM record, keyed by UID_CODE, CDF_CLASS_CODE
 * and CDF_CODE. OnInit copies settings from the view into the base and the model, and Process
 * opens a writable StreamContext, gives it to the model and runs base.Process. Each handler passes
 * the view's entity to a matching model call and logs the result. On success it puts the returned
 * entity back in the view, and OnDefault, OnUpdate, OnAddNew and OnDelete also commit the Trans
 * that Process opened. Render pulls the view's values before drawing it. UID02202AE carries the
 * row's columns plus status, security and audit fields, and builds the encoded key string that
 * PICKUP reads back.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Dot.StreamObject;


namespace Ixlelin.UserPanel
{
public class UID02202AUI : BaseAction
{
	/// <summary>
	/// Tag passed as the first argument of every ZZTrace call in the class, so its log lines can be
	/// picked out.
	/// </summary>
	private const string ZFILE_NAME = "UID02202AC";
	private const string IXLELIN_EDITION = "MIN";
	/// <summary>
	/// Shared by OnRetrieve and OnUserDef, which set different fields on it before handing it to
	/// the model.
	/// </summary>
	private XEventArgs _XEventArgs = new XEventArgs();
	private UID02202AM _UID02202AM = new UID02202AM();
	/// <summary>
	/// objWebLookup holds the search text and objWebOption the chosen column; LOOKUP saves them
	/// into the UID02202A panel and ACTIVETAB loads them back.
	/// </summary>
	WebLookup objWebLookup = new Ixlelin.Framework.UI.WebLookup();
	WebOption objWebOption = new Ixlelin.Framework.UI.WebOption();
	WebCellsPanel oWebWxfPanel = new Ixlelin.Framework.UI.WebCellsPanel();
	ZZCaptions _Captions = new ZZCaptions();
	private UID02202AV _UID02202AV = new UID02202AV();

	public UID02202AUI()
	{
	}

	/// <summary>
	/// Builds a key entity according to cDefined_Code and asks the model's Retrieves for the
	/// record. The view adopts the result only when its DATA_STATUS_CODE is "Verified", but its
	/// exception list is replaced in every case.
	/// </summary>
	public override void OnRetrieve(string cDefined_Code)
	{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			UID02202AE oEntity = _UID02202AV.Entity;
			// LOOKUP keeps the search in the UID02202A panel so that a later ACTIVETAB event can
			// restore it.
			if (cDefined_Code == "LOOKUP")
			{
				if (objWebOption.Text != "")
				{
					if (objWebOption.Text != "ZZLOOKUP_ANY_COLUMN")
					{
						_UID02202AV.ZZPanels["UID02202A","lookup"] = objWebLookup.Text;
						_UID02202AV.ZZPanels["UID02202A","column"] = objWebOption.Text;
					}
					else
					{
						string cColumns = "";
						cColumns += ";ZNCDFTBM.UID_CODE";
						cColumns += ";ZNCDFTBM.CDF_CLASS_CODE";
						cColumns += ";ZNCDFTBM.CDF_CODE";
						cColumns += ";ZNCDFTBM.CDF_NAME01";
						cColumns += ";ZNCDFTBM.CDF_TP_CODE";
						cColumns += ";ZNCDFTBM.CDF_DEFAULT";
						cColumns += ";ZNCDFTBM.LABEL_ID";
						cColumns += ";ZNCDFTBM.STAGEU_STATUS";
						_UID02202AV.ZZPanels["UID02202A","lookup"] = objWebLookup.Text;
						// The marker value itself is stored as the column, standing for a search
						// over any column.
						_UID02202AV.ZZPanels["UID02202A","column"] = "ZZLOOKUP_ANY_COLUMN";
					}
				}
				else
				{
					// With no column chosen, the search text is stored as the column too.
					_UID02202AV.ZZPanels["UID02202A","lookup"] = objWebLookup.Text;
					_UID02202AV.ZZPanels["UID02202A","column"] = objWebLookup.Text;
				}
			}
			else if (cDefined_Code == "PICKUP") // pick up by code
			{
				// ZZEventOpts has the shape that PK_DATA builds: '|' separates the parts, each
				// part is Base64-encoded, and '=' splits each decoded part into name and value.
				Ixlelin.Framework.Util.Spliter oSpliter = new Ixlelin.Framework.Util.Spliter(_UID02202AV.ZZEventOpts);
				oSpliter.Separator = '|';
				oSpliter.Separatorb = '=';
				oSpliter.DecodeBase64 = true;
				oSpliter.Split();
				oEntity.UID_CODE = oSpliter["UID_CODE"];
				oEntity.CDF_CLASS_CODE = oSpliter["CDF_CLASS_CODE"];
				oEntity.CDF_CODE = oSpliter["CDF_CODE"];
			}
			else if (cDefined_Code == "ACTIVETAB") // pick up by [ZZPanels]
			{
				// ACTIVETAB restores the saved search, column, stage and view status from the
				// panel contexts.
				objWebLookup.Text = _UID02202AV.ZZPanels["UID02202A","lookup"];
				objWebOption.Text = _UID02202AV.ZZPanels["UID02202A","column"];
				_UID02202AV.ZZEventStage = _UID02202AV.ZZPanels["UID02202A","stage"];
				oWebWxfPanel.VIEW_STATUS = _UID02202AV.ZZPanels.getVContexts("UID02202A","view_status");
				oEntity.UID_CODE = _UID02202AV.ZZPanels["UID02604A","XUID_CODE"];
			}

			// But for PICKUP, whose key comes whole from the picked row, UID_CODE ends up as the
			// XUID_CODE value of the UID02604A panel, so that value decides the record's first key part.
			if (cDefined_Code != "PICKUP")
			{
				oEntity.UID_CODE = _UID02202AV.ZZPanels["UID02604A","XUID_CODE"];
			}

			if (ZZGeneral.XRequest("lnk_ZNCDFTBM_UID_CODE") != "")
			{
			}


			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
			// _XEventArgs carries cDefined_Code as UDEF_CODE, so the model sees which event asked
			// for the record.
			UID02202AE aEntity = _UID02202AM.Retrieves(_XEventArgs, oEntity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + aEntity.DATA_STATUS_CODE);

			foreach (LogisticException oException in aEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + (oException.Name + " - " + oException.Logistic + " - " + oException.Refx));
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + aEntity.Exceptions.Count);

			ZZTrace.Debug(ZFILE_NAME, aEntity.UID_CODE);
			ZZTrace.Debug(ZFILE_NAME, aEntity.CDF_CLASS_CODE);
			ZZTrace.Debug(ZFILE_NAME, aEntity.CDF_CODE);

			// Both branches apply the same rule. An entity that is not "Verified" leaves the
			// view's previous entity, status and stage unchanged.
			if (cDefined_Code == "LOOKUP")
			{
				if (aEntity.DATA_STATUS_CODE == "Verified")
				{
					_UID02202AV.Entity = aEntity;
					_UID02202AV.ZZVIEW_STATUS_CODE = _UID02202AV.ZZEventStatus;
					_UID02202AV.ZZVIEW_STAGEU_CODE = _UID02202AV.ZZEventStage;
				}
			}
			else
			{
				if (aEntity.DATA_STATUS_CODE == "Verified")
				{
					_UID02202AV.Entity = aEntity;
					_UID02202AV.ZZVIEW_STATUS_CODE = _UID02202AV.ZZEventStatus;
					_UID02202AV.ZZVIEW_STAGEU_CODE = _UID02202AV.ZZEventStage;
				}
			}

			// Assigned whether or not the read succeeded, so any earlier exceptions in the view
			// are replaced, by an empty list if there were none.
			_UID02202AV.Exceptions = aEntity.Exceptions;
	}

	/// <summary>
	/// Gets default values for the view's entity from the model. Commit and view update happen only
	/// when the model reports no exceptions.
	/// </summary>
	public override void OnDefault()
	{
			UID02202AE aEntity = _UID02202AM.Default(_UID02202AV.Entity);
			if (aEntity.Exceptions.Count == 0)
			{
				// Commit comes before the view takes the entity, so the view only shows results
				// whose transaction was committed.
				Trans.Commit();
				_UID02202AV.Entity = aEntity;
				_UID02202AV.ZZVIEW_STATUS_CODE = _UID02202AV.ZZEventStatus;
				_UID02202AV.ZZVIEW_STAGEU_CODE = _UID02202AV.ZZEventStage;
			}
			_UID02202AV.Exceptions = aEntity.Exceptions;
	}

	/// <summary>
	/// Saves the view's entity through the model and logs the status and any exceptions. It commits
	/// and adopts the returned entity only when the exception list is empty.
	/// </summary>
	public override void OnUpdate()
	{
			UID02202AE aEntity = _UID02202AM.Update(_UID02202AV.Entity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + aEntity.DATA_STATUS_CODE);

			foreach (LogisticException oException in aEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + (oException.Name + " - " + oException.Logistic + " - " + oException.Refx));
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + aEntity.Exceptions.Count);

			if (aEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02202AV.Entity = aEntity;
				_UID02202AV.ZZVIEW_STATUS_CODE = _UID02202AV.ZZEventStatus;
				_UID02202AV.ZZVIEW_STAGEU_CODE = _UID02202AV.ZZEventStage;
			}
			_UID02202AV.Exceptions = aEntity.Exceptions;
	}

	/// <summary>
	/// Inserts the view's entity through the model, following the same log, commit-on-no-exceptions
	/// and adopt pattern as OnUpdate.
	/// </summary>
	public override void OnAddNew()
	{
			UID02202AE aEntity = _UID02202AM.AddNew(_UID02202AV.Entity);

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + aEntity.DATA_STATUS_CODE);

			foreach (LogisticException oException in aEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + (oException.Name + " - " + oException.Logistic + " - " + oException.Refx));
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + aEntity.Exceptions.Count);

			if (aEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02202AV.Entity = aEntity;
				_UID02202AV.ZZVIEW_STATUS_CODE = _UID02202AV.ZZEventStatus;
				_UID02202AV.ZZVIEW_STAGEU_CODE = _UID02202AV.ZZEventStage;
			}
			_UID02202AV.Exceptions = aEntity.Exceptions;
	}

	/// <summary>
	/// Deletes the view's entity, then loads another record with OnRetrieve("NEXT").
	/// </summary>
	public override void OnDelete()
	{
			UID02202AE aEntity = _UID02202AM.Delete(_UID02202AV.Entity);
			if (aEntity.Exceptions.Count == 0)
			{
				Trans.Commit();
				// "NEXT" matches none of OnRetrieve's branches. The key therefore takes UID_CODE
				// from the UID02604A panel, while CDF_CLASS_CODE and CDF_CODE are left as the
				// deleted entity holds them.
				OnRetrieve("NEXT");

				_UID02202AV.ZZVIEW_STATUS_CODE = _UID02202AV.ZZEventStatus;
				_UID02202AV.ZZVIEW_STAGEU_CODE = _UID02202AV.ZZEventStage;
			}
			// This replaces the exception list that OnRetrieve set, so errors from the follow-up
			// read do not stay in the view after a successful delete.
			_UID02202AV.Exceptions = aEntity.Exceptions;
	}

	/// <summary>
	/// Passes a user-defined action to the model, tagged with the action, its code, the current
	/// view status and sender "UID02202A". Unlike the other handlers, it calls no Trans.Commit.
	/// </summary>
	public override void OnUserDef(string cAction_Code,string cDefined_Code)
	{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID02202AV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender = "UID02202A";

			UID02202AE aEntity = _UID02202AM.UserDefine(_XEventArgs,_UID02202AV.Entity);
			if (aEntity.Exceptions.Count == 0)
			{
				_UID02202AV.Entity = aEntity;
				_UID02202AV.ZZVIEW_STATUS_CODE = _UID02202AV.ZZEventStatus;
				_UID02202AV.ZZVIEW_STAGEU_CODE = _UID02202AV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
			}
			_UID02202AV.Exceptions = aEntity.Exceptions;
	}

	/// <summary>
	/// Runs one request inside a single writable transaction. A LogisticException or any other
	/// exception rolls the transaction back, and the finally block closes it on every path.
	/// </summary>
	public override void Process()
	{
		try
		{
			Trans = new StreamContext(base.DbName);
			Trans.Writeable = true;

			// The model gets the transaction and ZZLiveBlock before Initialize and before
			// base.Process runs.
			_UID02202AM.Trans = Trans;
			_UID02202AM.ZZLiveBlock = _UID02202AV.ZZLiveBlock;
			_UID02202AM.Initialize();
			base.Process();
			ZZTrace.Debug(ZFILE_NAME, "Process");
		}
		catch (LogisticException oExc)
		{
			// A LogisticException reaches the view's exception list for the user as it is.
			_UID02202AV.Exceptions.Add(oExc);
			ZZTrace.Error(ZFILE_NAME, oExc);
			try{Trans.RollBack();} catch(Exception ExcRoleback){ZZTrace.Error(ZFILE_NAME, ExcRoleback);}
		}
		catch (Exception oExc)
		{
			// Any other error reaches the user too, as a LogisticException with its message.
			_UID02202AV.Exceptions.Add(new LogisticException("UID02202A", oExc.GetType().Name, oExc.Message));
			ZZTrace.Error(ZFILE_NAME, oExc);
			// A failed rollback here is swallowed without logging, unlike the rollback in the
			// LogisticException branch.
			try{Trans.RollBack();} catch(Exception){}//ignore
		}
		finally
		{
			Trans.Close();
			ZZTrace.Debug(ZFILE_NAME, "Finally");
		}
	}

	/// <summary>
	/// The view's OnInit must run first, because the database name, event args, view status and
	/// logon id copied next are read from the view.
	/// </summary>
	public override void OnInit(HttpContext objHttpContext)
	{
		_UID02202AV.OnInit(objHttpContext);
		base.DbName = _UID02202AV.DbName;
		base.ZZEventArgs = _UID02202AV.ZZEventArgs;
		base.ZZVIEW_STATUS_CODE = _UID02202AV.ZZVIEW_STATUS_CODE;

		// ...so that can be Logout Auto works.
		_UID02202AM.ZZLOGON_ID = _UID02202AV.ZZLOGON_ID;
		// Runs after those values have been copied into the base and the model.
		_UID02202AV.setValue();
	}
	/// <summary>
	/// getValue runs before Render so the view draws its current values.
	/// </summary>
	public override void Render(HtmlTextWriter objTextWriter)
	{
		_UID02202AV.getValue();
		_UID02202AV.Render(objTextWriter);
	}
}

/// <summary>
/// Holds one ZNCDFTBM row; only the properties carrying AttributeMapping are tied to table columns.
/// The remaining members carry exceptions, status codes, the parent value, the Wxf object, security
/// codes and add/change audit fields.
/// </summary>
public class UID02202AE : EntityObject
{
	private string _UID_CODE = ""; 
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
	private string _STAGEU_STATUS = ""; 
	[AttributeMapping(TableName="ZNCDFTBM",ColumnName="STAGEU_STATUS")]
 	public string STAGEU_STATUS
	{
		get{return _STAGEU_STATUS;} 
		set{_STAGEU_STATUS = value;} 
	}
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
	/// The UI handlers treat an empty list as success before they commit and adopt the entity.
	/// </summary>
	public List<LogisticException> Exceptions = new List<LogisticException>();

	private string _DATA_ATVT_CODE = ""; 
	public string DATA_ATVT_CODE
	{
		get{return _DATA_ATVT_CODE;} 
		set{_DATA_ATVT_CODE = value;} 
	}

	/// <summary>
	/// OnRetrieve adopts a retrieved entity only when this equals "Verified".
	/// </summary>
	private string _DATA_STATUS_CODE = ""; 
	public string DATA_STATUS_CODE
	{
		get{return _DATA_STATUS_CODE;} 
		set{_DATA_STATUS_CODE = value;} 
	}

	private string _ATVT_CODE = ""; 
	public string ATVT_CODE
	{
		get{return _ATVT_CODE;} 
		set{_ATVT_CODE = value;} 
	}

	private string _P_DATA = ""; //parent
	public string P_DATA
	{
		get{return _P_DATA;} 
		set{_P_DATA = value;} 
	}

	private Wxf _Wxf = new Wxf(); 
	public Wxf Wxf
	{
		get{return _Wxf;} 
		set{_Wxf = value;} 
	}


	/// <summary>
	/// Builds the record key from its three key columns. For example, UID_CODE "U1", CDF_CLASS_CODE
	/// "C" and CDF_CODE "X" give Base64("UID_CODE=U1") + "|" + Base64("CDF_CLASS_CODE=C") + "|" +
	/// Base64("CDF_CODE=X"), the form that OnRetrieve's PICKUP branch splits apart.
	/// </summary>
	public string PK_DATA
	{
		get
		{
			return ZZGeneral.Base64Encoder("UID_CODE=" + UID_CODE) +
				"|" + ZZGeneral.Base64Encoder("CDF_CLASS_CODE=" + CDF_CLASS_CODE) +
				"|" + ZZGeneral.Base64Encoder("CDF_CODE=" + CDF_CODE);
		}
	}

	private string _USECURITY_CODE1 = ""; 
	public string USECURITY_CODE1
	{
		get{return _USECURITY_CODE1;} 
		set{_USECURITY_CODE1 = value;} 
	}
	private string _USECURITY_CODE2 = ""; 
	public string USECURITY_CODE2
	{
		get{return _USECURITY_CODE2;} 
		set{_USECURITY_CODE2 = value;} 
	}
	private string _USECURITY_CODE3 = ""; 
	public string USECURITY_CODE3
	{
		get{return _USECURITY_CODE3;} 
		set{_USECURITY_CODE3 = value;} 
	}
	private string _USECURITY_CODE4 = ""; 
	public string USECURITY_CODE4
	{
		get{return _USECURITY_CODE4;} 
		set{_USECURITY_CODE4 = value;} 
	}
	private string _USECURITY_CODE5 = ""; 
	public string USECURITY_CODE5
	{
		get{return _USECURITY_CODE5;} 
		set{_USECURITY_CODE5 = value;} 
	}
	private string _USECURITY_CODE6 = ""; 
	public string USECURITY_CODE6
	{
		get{return _USECURITY_CODE6;} 
		set{_USECURITY_CODE6 = value;} 
	}
	private int _USECURITY_RIGHT = 50; 
	public int USECURITY_RIGHT
	{
		get{return _USECURITY_RIGHT;} 
		set{_USECURITY_RIGHT = value;} 
	}
	private string _UZADD_DATE = ""; 
	public string UZADD_DATE
	{
		get{return _UZADD_DATE;} 
		set{_UZADD_DATE = value;} 
	}
	private string _UZADD_USER = ""; 
	public string UZADD_USER
	{
		get{return _UZADD_USER;} 
		set{_UZADD_USER = value;} 
	}
	private string _UZCHG_DATE = ""; 
	public string UZCHG_DATE
	{
		get{return _UZCHG_DATE;} 
		set{_UZCHG_DATE = value;} 
	}
	private string _UZCHG_USER = ""; 
	public string UZCHG_USER
	{
		get{return _UZCHG_USER;} 
		set{_UZCHG_USER = value;} 
	}
}



}
