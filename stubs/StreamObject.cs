// A stand-in of the Ixlelin framework written for this project: Dot.StreamObject on a SQLite file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
    /// <summary>
    /// Base of every entity. Verified is true once the entity was read from or saved to the database.
    /// </summary>
    public class EntityObject
    {
        public bool Verified { get; set; }
    }

    /// <summary>
    /// Maps a property to a column of a table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AttributeMapping : Attribute
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A business rule that failed: the field (Name), the rule (Logistic) and the value it refers to (Refx).
    /// </summary>
    public class LogisticException : Exception
    {
        public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
        {
            Name = cName;
            Logistic = cLogistic;
            Refx = cRefx;
        }
        public string Name { get; set; }
        public string Logistic { get; set; }
        public string Refx { get; set; }
    }

    public static class Util
    {
        public static bool IsNullOrEmpty(string cText)
        {
            return string.IsNullOrEmpty(cText);
        }
    }

    /// <summary>
    /// Writes "[file] text" to standard error: Debug while IXLELIN_DEBUG_LOG is on, Error always.
    /// </summary>
    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string cFile, string cText)
        {
            if (IXLELIN_DEBUG_LOG)
            {
                Console.Error.WriteLine("[" + cFile + "] " + cText);
            }
        }

        public static void Error(string cFile, Exception oException)
        {
            Console.Error.WriteLine("[" + cFile + "] " + oException);
        }
    }

    /// <summary>
    /// A SQL text and the values of its parameters @p0, @p1, ... in that order.
    /// </summary>
    public class XStatement
    {
        public string Text = "";
        public List<object> Values = new List<object>();

        /// <summary>
        /// Adds a value and returns the name of its parameter.
        /// </summary>
        public string Bind(object oValue)
        {
            Values.Add(oValue);
            return "@p" + (Values.Count - 1);
        }
    }

    /// <summary>
    /// One SQLite file. A Writeable context runs its commands in one transaction, begun by the first
    /// command after opening, Commit or RollBack.
    /// </summary>
    public class StreamContext
    {
        private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
        private string _Path;
        private SqliteConnection _Connection;
        private SqliteTransaction _Transaction;

        public StreamContext(string dbName)
        {
            // A relative name is taken under the application's folder.
            _Path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dbName);
        }

        public bool Writeable { get; set; }

        internal SqliteCommand Command(XStatement oStatement)
        {
            if (_Connection == null)
            {
                _Connection = new SqliteConnection("Data Source=" + _Path);
                _Connection.Open();
            }
            if (Writeable && _Transaction == null)
            {
                _Transaction = _Connection.BeginTransaction();
            }
            SqliteCommand oCommand = _Connection.CreateCommand();
            oCommand.Transaction = _Transaction;
            oCommand.CommandText = oStatement.Text;
            for (int i = 0; i < oStatement.Values.Count; i++)
            {
                oCommand.Parameters.AddWithValue("@p" + i, ToDb(oStatement.Values[i]));
            }
            return oCommand;
        }

        /// <summary>
        /// The rows of a query, at most iTop of them when iTop is above 0, and the names of its columns.
        /// </summary>
        internal List<object[]> Read(XStatement oStatement, int iTop, out string[] oNames)
        {
            List<object[]> oRows = new List<object[]>();
            using (SqliteCommand oCommand = Command(oStatement))
            using (SqliteDataReader oReader = oCommand.ExecuteReader())
            {
                oNames = Enumerable.Range(0, oReader.FieldCount).Select(oReader.GetName).ToArray();
                while ((iTop <= 0 || oRows.Count < iTop) && oReader.Read())
                {
                    object[] oRow = new object[oReader.FieldCount];
                    oReader.GetValues(oRow);
                    oRows.Add(oRow);
                }
            }
            return oRows;
        }

        private void Execute(XStatement oStatement)
        {
            using (SqliteCommand oCommand = Command(oStatement))
            {
                oCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The columns of a table, or only those of its primary key, from PRAGMA table_info.
        /// </summary>
        internal List<string> Columns(string cTable, bool bKeyOnly)
        {
            XStatement oStatement = new XStatement();
            oStatement.Text = "PRAGMA table_info(\"" + cTable.Replace("\"", "") + "\")";
            string[] oNames;
            return Read(oStatement, 0, out oNames)
                .Where(oRow => !bKeyOnly || Convert.ToInt64(oRow[5]) > 0)
                .Select(oRow => (string)oRow[1]).ToList();
        }

        /// <summary>
        /// Lets a column name into SQL only when it is one of the table's columns.
        /// </summary>
        internal static string Checked(string cColumn, List<string> oColumns)
        {
            if (!oColumns.Contains(cColumn))
            {
                throw new ArgumentException("Unknown column " + cColumn);
            }
            return cColumn;
        }

        internal static object ToDb(object oValue)
        {
            if (oValue is bool)
            {
                return (bool)oValue ? 1 : 0;
            }
            if (oValue is DateTime)
            {
                DateTime dValue = (DateTime)oValue;
                return dValue == DateTime.MinValue ? (object)DBNull.Value : dValue.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
            }
            return oValue ?? DBNull.Value;
        }

        private static object FromDb(object oValue, Type oType)
        {
            if (oType == typeof(string))
            {
                return Convert.ToString(oValue, CultureInfo.InvariantCulture);
            }
            if (oValue is DBNull)
            {
                return Activator.CreateInstance(oType);
            }
            if (oType == typeof(DateTime))
            {
                return DateTime.ParseExact((string)oValue, DATE_FORMAT, CultureInfo.InvariantCulture);
            }
            if (oType == typeof(bool))
            {
                return Convert.ToInt64(oValue) != 0;
            }
            return Convert.ChangeType(oValue, oType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The mapped properties of an entity type, by column name.
        /// </summary>
        private static Dictionary<string, PropertyInfo> Mapped(Type oType)
        {
            return oType.GetProperties()
                .Where(oProperty => Attribute.IsDefined(oProperty, typeof(AttributeMapping)))
                .ToDictionary(oProperty => ((AttributeMapping)Attribute.GetCustomAttribute(oProperty, typeof(AttributeMapping))).ColumnName);
        }

        private static string TableOf(Type oType)
        {
            PropertyInfo oProperty = Mapped(oType).Values.First();
            return ((AttributeMapping)Attribute.GetCustomAttribute(oProperty, typeof(AttributeMapping))).TableName;
        }

        private List<EntityObject> Load(Type oType, XStatement oStatement)
        {
            Dictionary<string, PropertyInfo> oMapped = Mapped(oType);
            List<EntityObject> oEntitys = new List<EntityObject>();
            string[] oNames;
            foreach (object[] oRow in Read(oStatement, 0, out oNames))
            {
                EntityObject oEntity = (EntityObject)Activator.CreateInstance(oType);
                for (int i = 0; i < oNames.Length; i++)
                {
                    oMapped[oNames[i]].SetValue(oEntity, FromDb(oRow[i], oMapped[oNames[i]].PropertyType), null);
                }
                oEntity.Verified = true;
                oEntitys.Add(oEntity);
            }
            return oEntitys;
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve oCriteria)
        {
            string cTable = TableOf(oCriteria.EntityType);
            List<string> oColumns = Columns(cTable, false);
            XStatement oStatement = new XStatement();
            string cWhere = oCriteria.NewCondition().Sql(oStatement, oColumns);
            string cOrder = string.Join(", ", oCriteria.Orders.Select(oOrder => Checked(oOrder.Key, oColumns) + (oOrder.Value ? " ASC" : " DESC")));
            oStatement.Text = "SELECT " + string.Join(", ", Mapped(oCriteria.EntityType).Keys) + " FROM " + cTable +
                " WHERE " + cWhere + (cOrder == "" ? "" : " ORDER BY " + cOrder) + (oCriteria.Top > 0 ? " LIMIT " + oCriteria.Top : "");
            return Load(oCriteria.EntityType, oStatement);
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve oCriteria)
        {
            return RetrieveEntitys(oCriteria).Cast<T>().ToList();
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve oCriteria)
        {
            return RetrieveEntitys(oCriteria).FirstOrDefault();
        }

        /// <summary>
        /// "WHERE key1 = @p.. AND key2 = @p.." from the entity's key values.
        /// </summary>
        private string KeyWhere(EntityObject oEntity, XStatement oStatement)
        {
            Dictionary<string, PropertyInfo> oMapped = Mapped(oEntity.GetType());
            return " WHERE " + string.Join(" AND ", Columns(TableOf(oEntity.GetType()), true)
                .Select(cKey => cKey + " = " + oStatement.Bind(oMapped[cKey].GetValue(oEntity, null))));
        }

        /// <summary>
        /// Fills the entity from the row with its key values; Verified tells whether there was one.
        /// </summary>
        public void RetrieveEntity(EntityObject oEntity)
        {
            Type oType = oEntity.GetType();
            Dictionary<string, PropertyInfo> oMapped = Mapped(oType);
            XStatement oStatement = new XStatement();
            oStatement.Text = "SELECT " + string.Join(", ", oMapped.Keys) + " FROM " + TableOf(oType) + KeyWhere(oEntity, oStatement);
            EntityObject oFound = Load(oType, oStatement).FirstOrDefault();
            if (oFound != null)
            {
                foreach (PropertyInfo oProperty in oMapped.Values)
                {
                    oProperty.SetValue(oEntity, oProperty.GetValue(oFound, null), null);
                }
            }
            oEntity.Verified = oFound != null;
        }

        /// <summary>
        /// Inserts an entity that is not Verified, else updates its row by key.
        /// </summary>
        public void SaveChanges(EntityObject oEntity)
        {
            Dictionary<string, PropertyInfo> oMapped = Mapped(oEntity.GetType());
            string cTable = TableOf(oEntity.GetType());
            XStatement oStatement = new XStatement();
            if (oEntity.Verified)
            {
                string cSet = string.Join(", ", oMapped.Select(oPair => oPair.Key + " = " + oStatement.Bind(oPair.Value.GetValue(oEntity, null))));
                oStatement.Text = "UPDATE " + cTable + " SET " + cSet + KeyWhere(oEntity, oStatement);
            }
            else
            {
                string cValues = string.Join(", ", oMapped.Values.Select(oProperty => oStatement.Bind(oProperty.GetValue(oEntity, null))));
                oStatement.Text = "INSERT INTO " + cTable + " (" + string.Join(", ", oMapped.Keys) + ") VALUES (" + cValues + ")";
            }
            Execute(oStatement);
            oEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject oEntity)
        {
            XStatement oStatement = new XStatement();
            oStatement.Text = "DELETE FROM " + TableOf(oEntity.GetType()) + KeyWhere(oEntity, oStatement);
            Execute(oStatement);
        }

        public void Commit()
        {
            if (_Transaction != null)
            {
                _Transaction.Commit();
                _Transaction = null;
            }
        }

        public void RollBack()
        {
            if (_Transaction != null)
            {
                _Transaction.Rollback();
                _Transaction = null;
            }
        }

        /// <summary>
        /// Rolls back what was not committed and closes the file.
        /// </summary>
        public void Close()
        {
            RollBack();
            if (_Connection != null)
            {
                _Connection.Close();
                _Connection = null;
            }
        }
    }

    /// <summary>
    /// What to read: the entity type, its root condition, the order and at most Top rows (0 = all).
    /// </summary>
    public class CriteriaRetrieve
    {
        private Condition _Condition;
        internal Type EntityType;
        internal List<KeyValuePair<string, bool>> Orders = new List<KeyValuePair<string, bool>>();

        public CriteriaRetrieve(Type oType)
        {
            EntityType = oType;
        }

        public int Top { get; set; }

        public Condition NewCondition()
        {
            return _Condition ?? (_Condition = new Condition());
        }

        public void OrderBy(string cColumn, bool bAscending)
        {
            Orders.Add(new KeyValuePair<string, bool>(cColumn, bAscending));
        }
    }

    /// <summary>
    /// Its own terms AND-ed, and AND (child1 OR child2 ...) when it has children.
    /// </summary>
    public class Condition
    {
        private List<Tuple<string, string, object>> _Terms = new List<Tuple<string, string, object>>();
        private List<Condition> _Children = new List<Condition>();

        public void Equals(string cColumn, object oValue)
        {
            _Terms.Add(Tuple.Create(cColumn, "=", oValue));
        }

        public void GreaterThan(string cColumn, object oValue)
        {
            _Terms.Add(Tuple.Create(cColumn, ">", oValue));
        }

        public void LessThan(string cColumn, object oValue)
        {
            _Terms.Add(Tuple.Create(cColumn, "<", oValue));
        }

        /// <summary>
        /// column LIKE '%text%'.
        /// </summary>
        public void Expression(string cColumn, string cText)
        {
            _Terms.Add(Tuple.Create(cColumn, "LIKE", (object)("%" + cText + "%")));
        }

        public Condition NewCondition()
        {
            Condition oChild = new Condition();
            _Children.Add(oChild);
            return oChild;
        }

        internal string Sql(XStatement oStatement, List<string> oColumns)
        {
            List<string> oParts = _Terms.Select(oTerm => StreamContext.Checked(oTerm.Item1, oColumns) + " " + oTerm.Item2 + " " + oStatement.Bind(oTerm.Item3)).ToList();
            if (_Children.Count > 0)
            {
                oParts.Add("(" + string.Join(" OR ", _Children.Select(oChild => oChild.Sql(oStatement, oColumns)).ToList()) + ")");
            }
            return oParts.Count == 0 ? "1=1" : string.Join(" AND ", oParts);
        }
    }

    /// <summary>
    /// The rows of a query, read at Open, at most Top of them (0 = all).
    /// </summary>
    public class QueryRows
    {
        private StreamContext _Trans;
        private List<object[]> _Rows = new List<object[]>();
        private int _Position;

        public QueryRows(StreamContext oTrans)
        {
            _Trans = oTrans;
        }

        public XStatement CommandText { get; set; }
        public int Top { get; set; }
        public bool EOF
        {
            get { return _Position >= _Rows.Count; }
        }

        public object this[int i]
        {
            get { return _Rows[_Position][i]; }
        }

        public void Open()
        {
            string[] oNames;
            _Rows = _Trans.Read(CommandText, Top, out oNames);
            _Position = 0;
        }

        public void MoveNext()
        {
            _Position++;
        }

        public void Close()
        {
            _Rows = new List<object[]>();
        }
    }

    /// <summary>
    /// The rows of a grid: its columns are declared first, then each row is filled and kept with its PK_DATA.
    /// </summary>
    public class Wxf
    {
        private Dictionary<string, int> _Index = new Dictionary<string, int>();
        private object[] _Row;
        public List<AttributeMapping> Columns = new List<AttributeMapping>();
        public List<object[]> Rows = new List<object[]>();
        public List<string> RowKeys = new List<string>();

        public string PK_DATA { get; set; }

        public object this[string cName]
        {
            get { return _Row[_Index[cName]]; }
            set { _Row[_Index[cName]] = value; }
        }

        public void XDeclareStart()
        {
            Columns.Clear();
            Rows.Clear();
            RowKeys.Clear();
        }

        public void XDeclare(AttributeMapping oAttributeMapping)
        {
            Columns.Add(oAttributeMapping);
        }

        public void XDeclareFinal()
        {
            _Index = Enumerable.Range(0, Columns.Count).ToDictionary(i => Columns[i].Name);
        }

        public void AddNew()
        {
            _Row = new object[Columns.Count];
            PK_DATA = "";
        }

        public void Update()
        {
            Rows.Add(_Row);
            RowKeys.Add(PK_DATA);
        }
    }
}
