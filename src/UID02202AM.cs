/*
 * Maintains rows of the ZNCDFTBM table, each identified by UID_CODE, CDF_CLASS_CODE and CDF_CODE,
 * on behalf of a UID02202AE screen entity. Initialize must run after the inherited ZZLiveBlock,
 * Trans and ZZLOGON_ID are set, because it copies them into the helper objects that every other
 * method relies on. Each public operation first checks a document right through _DocsPermission.
 * Verify and Default then normalize the entity, and the data methods read or write through Trans
 * while _DataPermission adds row-level conditions. Failures are never thrown: they are appended to
 * the entity's Exceptions list, and the same entity instance is returned.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// User's Data Field
    /// </summary>
    public class UID02202AM : Ixlelin.Framework.Business.BLogic
    {
        /// <summary>
        /// Tag passed to ZZTrace.Debug in Retrieves to identify log lines from this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02202AM";
        private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// Tagged with the screen code in the constructor and given the session in Initialize;
        /// Default calls its getDefault once per column.
        /// </summary>
        Ixlelin.Framework.ZZDefault objDefault = new Ixlelin.Framework.ZZDefault();
        /// <summary>
        /// TABLE_NAME on this object is shared state. Initialize, AddNew and Update set it to
        /// ZNCDFTBM, and Verify switches it to ZUPRGHDM or ZULABELM before each lookup. Retrieves
        /// and Delete do not set it, so they apply conditions for whichever table was assigned
        /// last.
        /// </summary>
        Ixlelin.Framework.ZZDataPermission _DataPermission = new Ixlelin.Framework.ZZDataPermission();
        Ixlelin.Framework.ZZDocsPermission _DocsPermission = new Ixlelin.Framework.ZZDocsPermission();
        Ixlelin.Framework.ZZSetting _Setting = new Ixlelin.Framework.ZZSetting();
        /// <summary>
        /// Turns the stored ZADD_DATE and ZCHG_DATE values into the strings placed on the entity's
        /// UZADD_DATE and UZCHG_DATE.
        /// </summary>
        Ixlelin.Framework.Util.XConvert _Convert = new Ixlelin.Framework.Util.XConvert();

        /// <summary>
        /// Scratch query fields. Verify, Update and Delete overwrite them on every call, so calls
        /// on one instance must not overlap.
        /// </summary>
        private Dot.StreamObject.CriteriaRetrieve objRetrieveEntity;
        private List<Dot.StreamObject.EntityObject> objEntityContainer;
        private Dot.StreamObject.Condition objCondition;

        public UID02202AM()
        {
            // Runs before Initialize, so the screen code is on objDefault even before the session
            // values are copied across.
            objDefault.UID_CODE = "UID02202A";
        }

        /// <summary>
        /// Must be called once before any other method; otherwise the helpers have no Trans or
        /// logon id.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = this.ZZLiveBlock;
            objDefault.Trans = this.Trans;
            objDefault.ZZLOGON_ID = this.ZZLOGON_ID;

            _Convert.ZZLiveBlock = this.ZZLiveBlock;
            _Convert.Trans = this.Trans;
            _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DataPermission.Trans = this.Trans;
            _DataPermission.TABLE_NAME = "ZNCDFTBM";
            _DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
            // Computes the data access rights for ZNCDFTBM from the logon id. AddNew repeats this
            // call because Verify changes TABLE_NAME in between.
            _DataPermission.DataAccessRight();

            _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DocsPermission.Trans = this.Trans;

            _Setting.ZZLOGON_ID = this.ZZLOGON_ID;
            _Setting.Trans = this.Trans;
        }

        /// <summary>
        /// Trims the three code fields in place. Trim throws NullReferenceException if any of them
        /// is null. CDF_CLASS_CODE is trimmed but not required here; Update and Delete check it
        /// separately. Each missing required field adds its own DataMiss entry, so one call can
        /// report several fields at once.
        /// </summary>
        public UID02202AE Verify(UID02202AE _Entity)
        {
            _Entity.UID_CODE = _Entity.UID_CODE.Trim();
            _Entity.CDF_CLASS_CODE = _Entity.CDF_CLASS_CODE.Trim();
            _Entity.CDF_CODE = _Entity.CDF_CODE.Trim();

            if (Util.IsNullOrEmpty(_Entity.UID_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
            }

            if (Util.IsNullOrEmpty(_Entity.CDF_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("CDF_CODE", "DataMiss", ""));
            }

            if (Util.IsNullOrEmpty(_Entity.CDF_NAME01))
            {
                _Entity.Exceptions.Add(new LogisticException("CDF_NAME01", "DataMiss", ""));
            }

            if (Util.IsNullOrEmpty(_Entity.CDF_TP_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("CDF_TP_CODE", "DataMiss", ""));
            }

            // 這裡是關連檢查
            if (Util.IsNullOrEmpty(_Entity.UID_CODE) == false)
            {
                // The UID_CODE must name a row in ZUPRGHDM that the user may see. Top is 1 because
                // only the first match is used.
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZUPRGHDMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("UID_CODE", _Entity.UID_CODE);

                _DataPermission.TABLE_NAME = "ZUPRGHDM";
                // Adds the user's row restrictions for ZUPRGHDM to the lookup, so a row that
                // exists but is hidden from this user counts as not found.
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = this.Trans.RetrieveEntitys(objRetrieveEntity);

                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", _Entity.UID_CODE));
                }
                else
                {
                    // A row that comes back but is not Verified is reported with the same
                    // DataNotFd code as no row at all.
                    Ixlelin.Entity.ZUPRGHDMEntity entityHD = (Ixlelin.Entity.ZUPRGHDMEntity)objEntityContainer[0];
                    if (entityHD.Verified)
                    {
                        // Overwrites the input with the stored value, so the entity carries the
                        // code exactly as ZUPRGHDM holds it.
                        _Entity.UID_CODE = entityHD.UID_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", _Entity.UID_CODE));
                    }
                }
            }

            // LABEL_ID is optional. It is checked against ZULABELM only when it is filled in,
            // using the same Top 1, permission and Verified rules as UID_CODE.
            if (Util.IsNullOrEmpty(_Entity.LABEL_ID) == false)
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZULABELMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("LABEL_ID", _Entity.LABEL_ID);

                _DataPermission.TABLE_NAME = "ZULABELM";
                _DataPermission.AccessCondition(objCondition);

                objEntityContainer = this.Trans.RetrieveEntitys(objRetrieveEntity);

                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("LABEL_ID", "DataNotFd", _Entity.LABEL_ID));
                }
                else
                {
                    Ixlelin.Entity.ZULABELMEntity entityHD = (Ixlelin.Entity.ZULABELMEntity)objEntityContainer[0];
                    if (entityHD.Verified)
                    {
                        _Entity.LABEL_ID = entityHD.LABEL_ID;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("LABEL_ID", "DataNotFd", _Entity.LABEL_ID));
                    }
                }
            }

            // Returns the same instance it received, now mutated. Callers decide success by
            // checking whether Exceptions is empty.
            return _Entity;
        }

        /// <summary>
        /// Verifies each entity independently and returns a new list of the same instances in the
        /// same order. An empty input returns an empty list. An error on one entity does not stop
        /// the others.
        /// </summary>
        public List<UID02202AE> Verify(List<UID02202AE> _Entitys)
        {
            List<UID02202AE> _RsltEntitys = new List<UID02202AE>();

            foreach (UID02202AE _Entity in _Entitys)
            {
                _RsltEntitys.Add(this.Verify(_Entity));
            }

            return _RsltEntitys;
        }

        /// <summary>
        /// Each column's current value is replaced by whatever objDefault.getDefault returns for
        /// that column name and value. Key and audit fields other than CDF_CLASS_CODE and CDF_CODE
        /// are not touched.
        /// </summary>
        public UID02202AE Default(UID02202AE _Entity)
        {
            _Entity.CDF_CLASS_CODE = objDefault.getDefault("CDF_CLASS_CODE", _Entity.CDF_CLASS_CODE);
            _Entity.ORDINAL = objDefault.getDefault("ORDINAL", _Entity.ORDINAL);
            _Entity.CDF_CODE = objDefault.getDefault("CDF_CODE", _Entity.CDF_CODE);
            _Entity.CDF_NAME01 = objDefault.getDefault("CDF_NAME01", _Entity.CDF_NAME01);
            _Entity.CDF_TP_CODE = objDefault.getDefault("CDF_TP_CODE", _Entity.CDF_TP_CODE);
            _Entity.CDF_DEFAULT = objDefault.getDefault("CDF_DEFAULT", _Entity.CDF_DEFAULT);
            _Entity.CDF_LENGTH = objDefault.getDefault("CDF_LENGTH", _Entity.CDF_LENGTH);
            _Entity.DECIMAL_POINT = objDefault.getDefault("DECIMAL_POINT", _Entity.DECIMAL_POINT);
            _Entity.LABEL_ID = objDefault.getDefault("LABEL_ID", _Entity.LABEL_ID);
            _Entity.STAGEU_STATUS = objDefault.getDefault("STAGEU_STATUS", _Entity.STAGEU_STATUS);
            _Entity.CDF_USAGE = objDefault.getDefault("CDF_USAGE", _Entity.CDF_USAGE);
            _Entity.COLUMN_NULLABLE = objDefault.getDefault("COLUMN_NULLABLE", _Entity.COLUMN_NULLABLE);
            return _Entity;
        }

        /// <summary>
        /// Applies Default to every entity in order and returns a new list of the same instances.
        /// </summary>
        public List<UID02202AE> Default(List<UID02202AE> _Entitys)
        {
            List<UID02202AE> _RsltEntitys = new List<UID02202AE>();
            foreach (UID02202AE _Entity in _Entitys)
            {
                _RsltEntitys.Add(this.Default(_Entity));
            }
            return _RsltEntitys;
        }

        /// <summary>
        /// Fills _Entity.Wxf with a result table for the list view. It needs the ACCESS right on
        /// UID02202A and does not change DATA_STATUS_CODE.
        /// </summary>
        public UID02202AE Search(Ixlelin.Framework.Business.XEventArgs objEventArgs, UID02202AE _Entity)
        {
            if (_DocsPermission.AccessRight("UID02202A", this.ZZLOGON_ID, "ACCESS") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID02202A", "NotAccessRight", ""));
                return _Entity;
            }

            // 我把 QueryRows 的程式碼放這裡，
            Ixlelin.Framework.ZZSQLStatement oZZSQLStatement = new Ixlelin.Framework.ZZSQLStatement();
            oZZSQLStatement.Trans = this.Trans;
            oZZSQLStatement.UID_CODE = "UID02202A";
            oZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
            oZZSQLStatement.Restrict = objEventArgs.Top + 1; // 多抓一筆用來找 NextPage 是否存在
            // Loads the stored statement QID02202A. The three filters below take their column
            // names and values from the ColumnName1..3 and Value1..3 entries in objEventArgs.Data.
            oZZSQLStatement.Process("QID02202A");
            Ixlelin.Framework.ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
            oZZQLite.AddXWhereClause("", objEventArgs.Data["ColumnName1"], objEventArgs.Data["Value1"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["ColumnName2"], objEventArgs.Data["Value2"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["ColumnName3"], objEventArgs.Data["Value3"]);
            oZZQLite.Make();

            QueryRows Qry = new QueryRows(this.Trans);

            Qry.CommandText = oZZQLite.SQLStatement;
            // Matches Restrict. For example, with Top = 20 up to 21 rows are read, and the caller
            // sees a 21st row only when another page exists.
            Qry.Top = objEventArgs.Top + 1;
            Qry.Open();
            string _PK_DATA = "";

            // All columns are declared before any row is added, one per attribute mapping and in
            // mapping order. The row loop below relies on that same order.
            Wxf oWxf = new Wxf();
            oWxf.XDeclareStart();
            foreach (Dot.StreamObject.AttributeMapping oAttributeMapping in oZZQLite.AttributeMappings)
            {
                oWxf.XDeclare(oAttributeMapping);
            }
            oWxf.XDeclareFinal();

            Ixlelin.Framework.ZZCOLUMN ZZCOLUMN = new Ixlelin.Framework.ZZCOLUMN();
            ZZCOLUMN.Trans = this.Trans;

            while (!Qry.EOF)
            {
                // Reset for each row so key data from one row never carries over to the next.
                _PK_DATA = "";
                oWxf.AddNew();
                int i = 0;
                foreach (Dot.StreamObject.AttributeMapping oAttributeMapping in oZZQLite.AttributeMappings)
                {
                    // Reads the result by position, so the SELECT column order must match the
                    // AttributeMappings order.
                    object oItem = Qry[i];
                    oWxf[oAttributeMapping.Name] = oItem;
                    // Loads metadata for this table and column so PK_COLUMN_BIT shows whether it
                    // is part of the primary key.
                    ZZCOLUMN.getDefault(oAttributeMapping.TableName, oAttributeMapping.ColumnName);
                    if (ZZCOLUMN.PK_COLUMN_BIT == true)
                    {
                        // PK_DATA joins one Base64-encoded "COLUMN=value" part per key column with
                        // "|". For example, key columns UID_CODE=A and CDF_CODE=B give
                        // Base64("UID_CODE=A")|Base64("CDF_CODE=B").
                        if (_PK_DATA != "") _PK_DATA = _PK_DATA + "|";
                        _PK_DATA = _PK_DATA + Framework.Util.ZZGeneral.Base64Encoder(
                            oAttributeMapping.ColumnName + "=" + oItem);
                    }
                    i++;
                }
                oWxf.PK_DATA = _PK_DATA;
                oWxf.Update();
                Qry.MoveNext();
            }
            Qry.Close();

            // The table holds every row read, including the extra look-ahead row.
            _Entity.Wxf = oWxf;

            return _Entity;
        }

        /// <summary>
        /// Loads a single ZNCDFTBM row into the entity, chosen by the navigation command in
        /// objEventArgs.UDEF_CODE. It needs the ACCESS right. Only the first row returned is used,
        /// even though up to objEventArgs.Top rows may be fetched.
        /// </summary>
        public UID02202AE Retrieves(Ixlelin.Framework.Business.XEventArgs objEventArgs, UID02202AE _Entity)
        {
            if (_DocsPermission.AccessRight("UID02202A", this.ZZLOGON_ID, "ACCESS") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID02202A", "NotAccessRight", ""));
                return _Entity;
            }

            List<UID02202AE> _Entitys = new List<UID02202AE>();
            CriteriaRetrieve criteria = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNCDFTBMEntity));
            criteria.Top = objEventArgs.Top;
            objCondition = criteria.NewCondition();
            // Sort direction for every case below comes from the ZZOrderByAsc setting, with "YES"
            // passed as the fallback argument.
            bool _OrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
            Condition oCondition;

            // 找資料之前先匯入要搜尋的條件
            switch (objEventArgs.UDEF_CODE)
            {
                case "FIRST":
                    criteria.OrderBy("UID_CODE", _OrderByAsc);
                    break;
                // Reversing the sort makes the last row in configured order come back first.
                case "LAST":
                    criteria.OrderBy("UID_CODE", !_OrderByAsc);
                    break;
                // The cursor is UID_CODE alone, so NEXT and PREV move between UID_CODE values and
                // skip other rows that share the current UID_CODE. A non-empty P_DATA replaces
                // UID_CODE as the starting point. For example, in ascending order with UID_CODE
                // "B", the condition is UID_CODE > "B", and the first row after sorting is the
                // next code.
                case "NEXT":
                    if (_Entity.P_DATA == "")
                    {
                        if (_OrderByAsc)
                        {
                            objCondition.GreaterThan("UID_CODE", _Entity.UID_CODE);
                        }
                        else
                        {
                            objCondition.LessThan("UID_CODE", _Entity.UID_CODE);
                        }
                    }
                    else
                    {
                        if (_OrderByAsc)
                        {
                            objCondition.GreaterThan("UID_CODE", _Entity.P_DATA);
                        }
                        else
                        {
                            objCondition.LessThan("UID_CODE", _Entity.P_DATA);
                        }
                    }
                    criteria.OrderBy("UID_CODE", _OrderByAsc);
                    break;
                // Mirror of NEXT: the comparison is flipped and the sort is reversed, so the
                // nearest preceding UID_CODE comes first.
                case "PREV":
                    if (_OrderByAsc)
                    {
                        objCondition.LessThan("UID_CODE", _Entity.UID_CODE);
                    }
                    else
                    {
                        objCondition.GreaterThan("UID_CODE", _Entity.UID_CODE);
                    }
                    criteria.OrderBy("UID_CODE", !_OrderByAsc);
                    break;
                case "CANCEL":
                    criteria.OrderBy("UID_CODE", _OrderByAsc);
                    break;
                // Every entry in objEventArgs.Data becomes an expression on its key. With more
                // than one entry, each expression goes into its own sub-condition; a single entry
                // is added directly to the main condition.
                case "LOOKUP":
                    foreach (KeyValuePair<string, string> EachColumn in objEventArgs.Data)
                    {
                        if (objEventArgs.Data.Count > 1)
                        {
                            oCondition = objCondition.NewCondition();
                            oCondition.Expression(EachColumn.Key, objEventArgs.Data[EachColumn.Key]);
                        }
                        else
                        {
                            objCondition.Expression(EachColumn.Key, objEventArgs.Data[EachColumn.Key]);
                        }
                    }
                    criteria.OrderBy("UID_CODE", _OrderByAsc);
                    break;
                // Filters on CDF_CLASS_CODE and CDF_CODE only when they are non-empty. The current
                // UID_CODE is applied after the switch.
                case "ACTIVETAB":
                    if (_Entity.CDF_CLASS_CODE != "")
                    {
                        objCondition.Equals("CDF_CLASS_CODE", _Entity.CDF_CLASS_CODE);
                    }

                    if (_Entity.CDF_CODE != "")
                    {
                        objCondition.Equals("CDF_CODE", _Entity.CDF_CODE);
                    }

                    criteria.OrderBy("UID_CODE", _OrderByAsc);
                    break;
                // Any other command, CANCEL included only in its sort, filters on whichever of the
                // three key fields are non-empty. When all three are empty there is no filter, and
                // the first row in sort order is returned.
                default:
                    if (_Entity.UID_CODE != "")
                    {
                        objCondition.Equals("UID_CODE", _Entity.UID_CODE);
                    }

                    if (_Entity.CDF_CLASS_CODE != "")
                    {
                        objCondition.Equals("CDF_CLASS_CODE", _Entity.CDF_CLASS_CODE);
                    }

                    if (_Entity.CDF_CODE != "")
                    {
                        objCondition.Equals("CDF_CODE", _Entity.CDF_CODE);
                    }
                    criteria.OrderBy("UID_CODE", _OrderByAsc);
                    break;
            }

            // Permission conditions are added after the command conditions, using the table name
            // last set on _DataPermission.
            _DataPermission.AccessCondition(objCondition);
            // For every command except NEXT and PREV, a non-empty UID_CODE pins the search to that
            // code. For example, FIRST with UID_CODE "B" returns the first row whose UID_CODE is
            // "B", not the first row in the table. In the default case this repeats an equality
            // already added.
            if (Dot.StreamObject.Util.IsNullOrEmpty(_Entity.UID_CODE) == false && objEventArgs.UDEF_CODE != "NEXT" && objEventArgs.UDEF_CODE != "PREV")
            {
                objCondition.Equals("UID_CODE", _Entity.UID_CODE);
            }

            // 找資料
            List<Ixlelin.Entity.ZNCDFTBMEntity> _ZNCDFTBMEntitys = Trans.RetrieveEntitys<Ixlelin.Entity.ZNCDFTBMEntity>(criteria);
            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456..." + "[" + _ZNCDFTBMEntitys.Count);

            // 回傳處理
            if (_ZNCDFTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if (_ZNCDFTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if (_ZNCDFTBMEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataBlank", "DataBlank"));
                return _Entity;
            }
            else if (_ZNCDFTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
            }
            else if (_ZNCDFTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            { }
            else if (_ZNCDFTBMEntitys.Count == 0)
            {
                // For any other empty result only CANCEL changes the entity, marking it Verified
                // while keeping the caller's field values.
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }
            else
            {
                // Copies the first row into the entity. The audit dates become strings through
                // _Convert, and the Z-prefixed audit and security columns map to the entity's
                // U-prefixed fields.
                Ixlelin.Entity.ZNCDFTBMEntity _ZNCDFTBMEntity = _ZNCDFTBMEntitys[0];
                Dot.StreamObject.ZZTrace.IXLELIN_DEBUG_LOG = true;

                // Header 檔資料填入
                _Entity.UID_CODE = _ZNCDFTBMEntity.UID_CODE;
                _Entity.CDF_CLASS_CODE = _ZNCDFTBMEntity.CDF_CLASS_CODE;
                _Entity.ORDINAL = _ZNCDFTBMEntity.ORDINAL;
                _Entity.CDF_CODE = _ZNCDFTBMEntity.CDF_CODE;
                _Entity.CDF_NAME01 = _ZNCDFTBMEntity.CDF_NAME01;
                _Entity.CDF_TP_CODE = _ZNCDFTBMEntity.CDF_TP_CODE;
                _Entity.CDF_DEFAULT = _ZNCDFTBMEntity.CDF_DEFAULT;
                _Entity.CDF_LENGTH = _ZNCDFTBMEntity.CDF_LENGTH;
                _Entity.DECIMAL_POINT = _ZNCDFTBMEntity.DECIMAL_POINT;
                _Entity.LABEL_ID = _ZNCDFTBMEntity.LABEL_ID;
                _Entity.STAGEU_STATUS = _ZNCDFTBMEntity.STAGEU_STATUS;
                _Entity.CDF_USAGE = _ZNCDFTBMEntity.CDF_USAGE;
                _Entity.COLUMN_NULLABLE = _ZNCDFTBMEntity.COLUMN_NULLABLE;
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(_ZNCDFTBMEntity.ZADD_DATE);
                _Entity.UZADD_USER = _ZNCDFTBMEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(_ZNCDFTBMEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = _ZNCDFTBMEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = _ZNCDFTBMEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = _ZNCDFTBMEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = _ZNCDFTBMEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = _ZNCDFTBMEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = _ZNCDFTBMEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = _ZNCDFTBMEntity.ZSECURITY_CODE6;

                // Marks that the entity now holds a stored row.
                _Entity.DATA_STATUS_CODE = "Verified";
            }
            return _Entity;
        }

        /// <summary>
        /// Inserts one ZNCDFTBM row. It needs the ADDNEW right, and it stops at the first failing
        /// stage: right, then Verify, then a duplicate-key check.
        /// </summary>
        public UID02202AE AddNew(UID02202AE _Entity)
        {
            if (_DocsPermission.AccessRight("UID02202A", this.ZZLOGON_ID, "ADDNEW") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID02202A", "NotAddnewRight", ""));
                return _Entity;
            }
            // Set before Verify so the activity code is already on the entity during verification.
            _Entity.ATVT_CODE = "ADDNEW";
            _Entity = this.Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            // Only the three key fields are filled before RetrieveEntity. A Verified result means
            // a row with that key already exists, which is reported as DataExist.
            Ixlelin.Entity.ZNCDFTBMEntity _ZNCDFTBM = new Ixlelin.Entity.ZNCDFTBMEntity();
            Ixlelin.Framework.ZZHDKeyLib oZZHDKeyLib = new Ixlelin.Framework.ZZHDKeyLib();
            oZZHDKeyLib.Trans = this.Trans;

            _ZNCDFTBM.UID_CODE = _Entity.UID_CODE;
            _ZNCDFTBM.CDF_CLASS_CODE = _Entity.CDF_CLASS_CODE;
            _ZNCDFTBM.CDF_CODE = _Entity.CDF_CODE;
            this.Trans.RetrieveEntity(_ZNCDFTBM);
            if (_ZNCDFTBM.Verified == true)
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataExist", _Entity.UID_CODE));
                return _Entity;
            }

            // Only the creation stamp is set. ZCHG_DATE and ZCHG_USER keep whatever the new entity
            // object holds, and those values are copied back to the caller below.
            _ZNCDFTBM.ZADD_DATE = System.DateTime.Now;
            _ZNCDFTBM.ZADD_USER = this.ZZLOGON_ID;

            // Verify changed TABLE_NAME, so it is reset and the rights are recomputed. This way
            // the security codes come from the rights for ZNCDFTBM.
            _DataPermission.TABLE_NAME = "ZNCDFTBM";
            _DataPermission.DataAccessRight();
            // The new row takes the six security codes and the security right from the current
            // user's access rights, not from the incoming entity.
            _ZNCDFTBM.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            _ZNCDFTBM.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            _ZNCDFTBM.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            _ZNCDFTBM.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            _ZNCDFTBM.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            _ZNCDFTBM.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            _ZNCDFTBM.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

            _Entity.UZADD_DATE = _Convert.ToDateTimeString(_ZNCDFTBM.ZADD_DATE);
            _Entity.UZADD_USER = _ZNCDFTBM.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(_ZNCDFTBM.ZCHG_DATE);
            _Entity.UZCHG_USER = _ZNCDFTBM.ZCHG_USER;
            _Entity.USECURITY_CODE1 = _ZNCDFTBM.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = _ZNCDFTBM.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = _ZNCDFTBM.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = _ZNCDFTBM.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = _ZNCDFTBM.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = _ZNCDFTBM.ZSECURITY_CODE6;

            // Key fields are assigned again with the same values, followed by every editable
            // column from the verified entity.
            _ZNCDFTBM.UID_CODE = _Entity.UID_CODE;
            _ZNCDFTBM.CDF_CLASS_CODE = _Entity.CDF_CLASS_CODE;
            _ZNCDFTBM.ORDINAL = _Entity.ORDINAL;
            _ZNCDFTBM.CDF_CODE = _Entity.CDF_CODE;
            _ZNCDFTBM.CDF_NAME01 = _Entity.CDF_NAME01;
            _ZNCDFTBM.CDF_TP_CODE = _Entity.CDF_TP_CODE;
            _ZNCDFTBM.CDF_DEFAULT = _Entity.CDF_DEFAULT;
            _ZNCDFTBM.CDF_LENGTH = _Entity.CDF_LENGTH;
            _ZNCDFTBM.DECIMAL_POINT = _Entity.DECIMAL_POINT;
            _ZNCDFTBM.LABEL_ID = _Entity.LABEL_ID;
            _ZNCDFTBM.STAGEU_STATUS = _Entity.STAGEU_STATUS;
            _ZNCDFTBM.CDF_USAGE = _Entity.CDF_USAGE;
            _ZNCDFTBM.COLUMN_NULLABLE = _Entity.COLUMN_NULLABLE;

            this.Trans.SaveChanges(_ZNCDFTBM);
            return _Entity;
        }

        /// <summary>
        /// Overwrites the editable columns of an existing row. It needs the UPDATE right and stops
        /// before any database read if validation fails.
        /// </summary>
        public UID02202AE Update(UID02202AE _Entity)
        {
            if (_DocsPermission.AccessRight("UID02202A", this.ZZLOGON_ID, "UPDATE") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID02202A", "NotUpdateRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "UPDATE";

            // These checks compare against "" before Verify trims. An empty UID_CODE or CDF_CODE
            // is therefore reported twice, once here and once by Verify.
            if (_Entity.UID_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
            }

            if (_Entity.CDF_CLASS_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("CDF_CLASS_CODE", "DataMiss", ""));
            }

            if (_Entity.CDF_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("CDF_CODE", "DataMiss", ""));
            }

            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            // Looks up the row by its full three-part key.
            objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNCDFTBMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("UID_CODE", _Entity.UID_CODE);
            objCondition.Equals("CDF_CLASS_CODE", _Entity.CDF_CLASS_CODE);
            objCondition.Equals("CDF_CODE", _Entity.CDF_CODE);

            _DataPermission.TABLE_NAME = "ZNCDFTBM";
            // Adds the user's update restrictions, so a row the user may see but not change is
            // reported as DataNotFd.
            _DataPermission.UpdateCondition(objCondition);

            Dot.StreamObject.EntityObject _EntityObject = Trans.RetrieveEntity(objRetrieveEntity);
            if (_EntityObject != null)
            {
                Ixlelin.Entity.ZNCDFTBMEntity _ZNCDFTBM = (Ixlelin.Entity.ZNCDFTBMEntity)_EntityObject;
                if (_ZNCDFTBM.Verified)
                {
                    // Only the change stamp is set. ZADD_DATE, ZADD_USER and the security codes
                    // keep their stored values.
                    _ZNCDFTBM.ZCHG_DATE = System.DateTime.Now;
                    _ZNCDFTBM.ZCHG_USER = this.ZZLOGON_ID;

                    _ZNCDFTBM.UID_CODE = _Entity.UID_CODE;
                    _ZNCDFTBM.CDF_CLASS_CODE = _Entity.CDF_CLASS_CODE;
                    _ZNCDFTBM.ORDINAL = _Entity.ORDINAL;
                    _ZNCDFTBM.CDF_CODE = _Entity.CDF_CODE;
                    _ZNCDFTBM.CDF_NAME01 = _Entity.CDF_NAME01;
                    _ZNCDFTBM.CDF_TP_CODE = _Entity.CDF_TP_CODE;
                    _ZNCDFTBM.CDF_DEFAULT = _Entity.CDF_DEFAULT;
                    _ZNCDFTBM.CDF_LENGTH = _Entity.CDF_LENGTH;
                    _ZNCDFTBM.DECIMAL_POINT = _Entity.DECIMAL_POINT;
                    _ZNCDFTBM.LABEL_ID = _Entity.LABEL_ID;
                    _ZNCDFTBM.STAGEU_STATUS = _Entity.STAGEU_STATUS;
                    _ZNCDFTBM.CDF_USAGE = _Entity.CDF_USAGE;
                    _ZNCDFTBM.COLUMN_NULLABLE = _Entity.COLUMN_NULLABLE;

                    // After saving, the stored audit and security fields are copied back so the
                    // caller sees the row as saved.
                    this.Trans.SaveChanges(_ZNCDFTBM);
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(_ZNCDFTBM.ZADD_DATE);
                    _Entity.UZADD_USER = _ZNCDFTBM.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(_ZNCDFTBM.ZCHG_DATE);
                    _Entity.UZCHG_USER = _ZNCDFTBM.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = _ZNCDFTBM.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = _ZNCDFTBM.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = _ZNCDFTBM.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = _ZNCDFTBM.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = _ZNCDFTBM.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = _ZNCDFTBM.ZSECURITY_CODE6;
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", ""));
            }

            return _Entity;
        }

        /// <summary>
        /// Removes one row by its full key. It needs the DELETE right. Unlike Update, it neither
        /// trims nor calls Verify, and it returns at the first empty key field, so only one
        /// DataMiss entry is ever added.
        /// </summary>
        public UID02202AE Delete(UID02202AE _Entity)
        {
            if (_DocsPermission.AccessRight("UID02202A", this.ZZLOGON_ID, "DELETE") == false)
            {
                _Entity.Exceptions.Add(new LogisticException("UID02202A", "NotDeleteRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "DELETE";

            if (_Entity.UID_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
                return _Entity;
            }

            if (_Entity.CDF_CLASS_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("CDF_CLASS_CODE", "DataMiss", ""));
                return _Entity;
            }

            if (_Entity.CDF_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("CDF_CODE", "DataMiss", ""));
                return _Entity;
            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNCDFTBMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("UID_CODE", _Entity.UID_CODE);
            objCondition.Equals("CDF_CLASS_CODE", _Entity.CDF_CLASS_CODE);
            objCondition.Equals("CDF_CODE", _Entity.CDF_CODE);

            // Adds the user's delete restrictions to the key lookup, so rows outside them are
            // reported as DataNotFd.
            _DataPermission.DeleteCondition(objCondition);

            Dot.StreamObject.EntityObject _EntityObject = Trans.RetrieveEntity(objRetrieveEntity);
            if (_EntityObject != null)
            {
                if (_EntityObject.Verified)
                {
                    // The entity is returned without exceptions after this call, and its fields
                    // are left as the caller sent them.
                    this.Trans.DeleteEntity(_EntityObject);
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", ""));
            }
            return _Entity;
        }

        /// <summary>
        /// Hook for screen-specific commands; it returns the entity unchanged.
        /// </summary>
        public UID02202AE UserDefine(Ixlelin.Framework.Business.XEventArgs objEventArgs, UID02202AE _Entity)
        {
            return _Entity;
        }

    }
}
