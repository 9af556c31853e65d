/*
 * Reads and writes the caozuoyuan, yuangong, chanpin, gongxu and jijiangongzi tables. Each method
 * builds one SQL string per call and runs it on a connection of its own. The static DataProvider
 * chooses the route on every call: "1" sends the text through OleDb on the connection from
 * dh.Open(), "0" through SqlClient on DBHelp.Con(), and any other value runs nothing. Caller
 * values are spliced into the SQL text only after passing through Text, Number or DateText, so
 * those three helpers decide exactly what reaches the database. Queries return a filled DataSet, a
 * 1/0 existence flag or, for GetTotalWages, a string; writes return the affected row count.
 * DataProvider is the only state shared between calls.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Globalization;
using 计件工资.Model;
namespace 计件工资.DAL
{
    class shujuguanli
    {
        /// <summary>
        /// Static, so one setting serves every instance and is read afresh on each call: "1"
        /// selects OleDb and "0" selects SqlClient. If it is left at its default null or holds any
        /// other value, nothing is run. DataSet queries then return a DataSet with no tables, flags
        /// and writes return 0, and GetTotalWages returns an empty string.
        /// </summary>
        public static string DataProvider;
        /// <summary>
        /// Used only by the OleDb branches, which call dh.Open() once per command. The SqlClient
        /// branches use the static DBHelp.Con() instead, so this instance field matters only when
        /// DataProvider is "1".
        /// </summary>
        DBHelp dh = new DBHelp();
        /// <summary>
        /// 文本值转义，用于单引号内
        /// </summary>
        private static string Text(object value)
        {
            // Doubles every single quote so the value stays inside one '...' SQL literal: it's
            // becomes it''s. The parameter is object, so non-string properties such as numbers are
            // rendered by Convert.ToString before escaping whenever a column is written quoted.
            return Convert.ToString(value).Replace("'", "''");
        }
        /// <summary>
        /// 数值校验，非数字时为NULL
        /// </summary>
        private static string Number(object value)
        {
            decimal n;
            // Parses with the current culture and NumberStyles.Number. That style allows
            // surrounding spaces, a leading or trailing sign, one decimal point and group
            // separators, but no currency symbol or exponent. Under a culture with '.' for
            // decimals and ',' for groups, "1,234.50" parses to 1234.50; under one with ',' for
            // decimals, "12,5" parses to 12.5.
            if (decimal.TryParse(Convert.ToString(value), NumberStyles.Number, CultureInfo.CurrentCulture, out n))
            {
                // Writes the parsed value back out with the invariant culture, so the SQL always
                // gets '.' as the decimal point and no group separators, whatever culture parsed
                // it. Decimal keeps trailing zeros, so 1234.50 stays 1234.50.
                return n.ToString(CultureInfo.InvariantCulture);
            }
            // Input that does not parse, such as "abc" or a null object, becomes the bare SQL
            // keyword NULL. In a clause like id=NULL no row compares equal, so lookups return an
            // empty table and updates or deletes affect 0 rows; in an INSERT the column is sent
            // NULL.
            return "NULL";
        }
        /// <summary>
        /// 日期值转义，用于单引号或#号内
        /// </summary>
        private static string DateText(string value)
        {
            // Applies Text's quote doubling and then removes every '#'. The OleDb queries wrap
            // dates in #...#, where a stray '#' would close the literal early; the SqlClient
            // queries put the same result inside single quotes. The text is not checked to be a
            // date, so callers must pass a form the database can compare with scrq.
            return Text(value).Replace("#", "");
        }
        /// <summary>
        /// 获取所有工序
        /// </summary>
        public DataSet GetProcessesWithProduct()
        {
            // Inner-joins gongxu to chanpin on g.cpid = c.id, so a process whose cpid matches no
            // product row is left out. Each row carries the product's id and mc as cpid and cpmc
            // beside the process's own columns. The text has no placeholders, so both providers
            // share it.
            string sql=string.Format("select g.id,c.id as cpid,c.mc as cpmc,g.bm,g.mc,g.zjm,g.dj,g.zt,g.bz from gongxu as g ,chanpin as c where g.cpid =c.id ");
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                // The adapter takes the connection returned by dh.Open(). The using declaration
                // below disposes it when the method returns, including when Fill throws. Fill
                // stores the rows in a table named "Table", the first table of the DataSet.
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                // SQL Server path with DBHelp.Con(), otherwise identical. When DataProvider
                // matches neither branch, the DataSet is returned with no tables, so ds.Tables[0]
                // does not exist for the caller.
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 获取所有产品
        /// </summary>
        public DataSet getchanpin()
        {
            // Unfiltered read of every chanpin column and row. With no arguments, string.Format
            // returns the text unchanged because it contains no braces.
            string sql = string.Format("select * from chanpin");
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 获取全部员工
        /// </summary>
        public DataSet getyuangong()
        {
            // Unfiltered read of all yuangong rows; the overload taking an id narrows this to one
            // id.
            string sql=string.Format("select * from yuangong");
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 获取所有计件工资
        /// </summary>
        public DataSet GetPieceWagesByDate(string sj1, string sj2)
        {
            // The SQL is built inside each branch because the two providers need different date
            // literal syntax; the joins and columns are otherwise the same.
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                // Five-table inner join of jijiangongzi with chanpin, gongxu, yuangong and
                // caozuoyuan. A wage row drops out if its cpid, gxid, ygid or czyid has no
                // matching row. The range is widened to whole days: sj1 gets 00:00:00 and sj2 gets
                // 23:59:59, so passing the same day twice returns all of that day's rows.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>=#{0} 00:00:00# and scrq<=#{1} 23:59:59#", DateText(sj1), DateText(sj2));
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                // SQL Server receives the same day bounds as quoted strings instead of #...#
                // literals. The date form in sj1 and sj2 must therefore be one the server can
                // compare with scrq.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>='{0} 00:00:00' and scrq<='{1} 23:59:59'", DateText(sj1), DateText(sj2));
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询所有操作员
        /// </summary>
        public DataSet GetOperators()
        {
            // Returns every caozuoyuan row with all of its columns, unfiltered.
            string sql = string.Format("select * from caozuoyuan");
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 添加操作员
        /// </summary>
        public int AddOperator(Operator czy)
        {
            // All four values are quoted text, so Text alone escapes them. The id column is not in
            // the insert list.
            string sql = "insert into caozuoyuan(bm,mc,mm,bz) values ('{0}','{1}','{2}','{3}')";
            sql = string.Format(sql, Text(czy.bm), Text(czy.mc), Text(czy.mm), Text(czy.bz));
            if (DataProvider == "1")
            {
                // ExecuteNonQuery needs an open connection, so this path depends on dh.Open()
                // returning one already open. The using declaration then disposes it. The result
                // is the affected row count, 1 for this single-row insert.
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 查询账号
        /// </summary>
        public int chaxunzhanghao(string zhanghao)
        {
            // Returns 1 once the first row with this bm is read and 0 when none exists. Rows are
            // never counted, so duplicate bm values still give 1.
            string sql = string.Format("select * from caozuoyuan where bm='{0}'", Text(zhanghao));
            if (DataProvider == "1")
            {
                // CommandBehavior.CloseConnection makes disposing the reader also close the
                // connection. The using on the reader is therefore what releases it, whether the
                // method returns 1 inside the block or falls through.
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            // This is a second if rather than else. After an OleDb miss, this test fails because
            // DataProvider is "1", and control reaches the final return 0.
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 修改操作员
        /// </summary>
        public int updateczy(Operator czy)
        {
            // Matches on bm and never rewrites it, so this method cannot change an operator's bm;
            // 0 rows affected means no operator has that bm. UpdateSystemStatus uses bz of the
            // caozuoyuan row with id 1, so updating that operator here also replaces the stored
            // status value.
            string sql = "update caozuoyuan set mc='{0}',mm='{1}',bz='{2}' where bm='{3}'";
            sql = string.Format(sql, Text(czy.mc), Text(czy.mm), Text(czy.bz), Text(czy.bm));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 删除操作员
        /// </summary>
        public int deleteczy(string bm)
        {
            // Deletes every caozuoyuan row whose bm equals the value, so duplicate bm rows are all
            // removed; returns how many went.
            string sql = string.Format("delete from caozuoyuan where bm='{0}'", Text(bm));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 查询员工编号
        /// </summary>
        public int chaxunyuangong(string bh)
        {
            // Existence check on yuangong.bm, with the same 1-on-first-match, 0-otherwise contract
            // and connection handling as chaxunzhanghao.
            string sql = string.Format("select * from yuangong where bm='{0}'", Text(bh));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 添加员工
        /// </summary>
        public int addyuangong(Employee y)
        {
            // Every column is written as quoted text, zt included, so all nine values pass through
            // Text rather than Number. The placeholder order {0}..{8} must match the column list
            // exactly.
            string sql = "insert into yuangong(bm,xm,gz,cj,zw,yhzh,sfzh,zt,bz) values ('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}')";
            sql = string.Format(sql, Text(y.bm), Text(y.xm), Text(y.gz), Text(y.cj), Text(y.zw), Text(y.yhzh), Text(y.sfzh), Text(y.zt), Text(y.bz));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 查询员工根据ID
        /// </summary>
        public DataSet getyuangong(string id)
        {

            // Overload of the parameterless getyuangong that filters on the numeric id. "12"
            // produces where id=12; a non-numeric id produces id=NULL and an empty table.
            string sql = string.Format("select * from yuangong where id={0}", Number(id));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 修改员工
        /// </summary>
        public int updateyg(Employee y)
        {
            // Keyed on id and leaves bm untouched. The id passes through Number, so an id that
            // does not parse updates nothing and the method returns 0.
            string sql = "update yuangong set xm='{0}',gz='{1}',cj='{2}',zw='{3}',yhzh='{4}',sfzh='{5}',zt='{6}',bz='{7}' where id={8}";
            sql = string.Format(sql, Text(y.xm), Text(y.gz), Text(y.cj), Text(y.zw), Text(y.yhzh), Text(y.sfzh), Text(y.zt), Text(y.bz), Number(y.id));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 根据上级ID查询产品
        /// </summary>
        public DataSet getchanpins(string id)
        {

            // Lists the chanpin rows whose jdid equals the given id. chaxunchanpincp runs the same
            // filter only to test whether any such row exists.
            string sql=string.Format("select * from chanpin where jdid={0}", Number(id));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询产品编号
        /// </summary>
        public int chaxunchanpinbh(string bh)
        {
            // Existence check on chanpin.bm; chaxunchanpinmc just below does the same on mc. Both
            // return 1 on the first matching row and 0 otherwise.
            string sql = string.Format("select * from chanpin where bm='{0}'", Text(bh));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 查询产品名称
        /// </summary>
        public int chaxunchanpinmc(string mc)
        {
            string sql = string.Format("select * from chanpin where mc='{0}'", Text(mc));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 添加产品
        /// </summary>
        public int addchanpin(chanp cp)
        {
            // jdid is the only unquoted value, so it goes through Number; a jdid that does not
            // parse is sent as NULL. The other four fields are quoted text.
            string sql = "insert into chanpin(jdid,bm,mc,zt,bz) values ({0},'{1}','{2}','{3}','{4}')";
            sql = string.Format(sql, Number(cp.jdid), Text(cp.bm), Text(cp.mc), Text(cp.zt), Text(cp.bz));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 查询产品根据ID
        /// </summary>
        public DataSet getchanpinid(string id)
        {
            // Fetches the chanpin row with this numeric id; a non-numeric id yields id=NULL and an
            // empty table.
            string sql = string.Format("select * from chanpin where id={0}", Number(id));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
         /// <summary>
        /// 更新产品根据ID
         /// </summary>
        public int updatechanpin(chanp cp)
        {
            // Changes only zt and bz, so bm, mc and jdid keep their stored values. Returns 0 when
            // no row has that id, including when cp.id does not parse.
            string sql=string.Format("update chanpin set zt='{0}',bz='{1}' where id={2}", Text(cp.zt), Text(cp.bz), Number(cp.id));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 查询工序编号
        /// </summary>
        public int chaxungongxubh(string bh)
        {
            // Existence check on gongxu.bm; chaxungongxumc below does the same on mc, both with
            // the 1/0 contract of the other checks.
            string sql = string.Format("select * from gongxu where bm='{0}'", Text(bh));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 查询工序名称
        /// </summary>
        public int chaxungongxumc(string mc)
        {
            string sql = string.Format("select * from gongxu where mc='{0}'", Text(mc));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 根据产品ID查询工序
        /// </summary>
        public DataSet getgongxuid(string id)
        {
            // Filters gongxu on cpid, returning every process under one product ordered by id from
            // highest to lowest.
            string sql=string.Format("select * from gongxu where cpid={0} order by id desc", Number(id));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 添加工序
        /// </summary>
        public int AddProcess(gongx gx)
        {
            // cpid and dj are unquoted and pass through Number. A dj typed as 3,5 under a
            // comma-decimal culture is stored as 3.5, and one that does not parse is sent as NULL.
            string sql = "insert into gongxu(cpid,bm,mc,zjm,dj,zt,bz) values ({0},'{1}','{2}','{3}',{4},'{5}','{6}')";
            sql = string.Format(sql, Number(gx.cpid), Text(gx.bm), Text(gx.mc), Text(gx.zjm), Number(gx.dj), Text(gx.zt), Text(gx.bz));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 修改工序
        /// </summary>
        public int updategx(gongx gx)
        {
            // Changes zjm, dj, zt and bz on the row with this id. cpid, bm and mc are never
            // rewritten here, and dj goes through Number as it does on insert.
            string sql = "update gongxu set zjm='{0}',dj={1},zt='{2}',bz='{3}' where id={4}";
            sql = string.Format(sql, Text(gx.zjm), Number(gx.dj), Text(gx.zt), Text(gx.bz), Number(gx.id));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 查找工序编码
        /// </summary>
        public DataSet GetProcessesByCode(string bm)
        {
            // Returns only id, mc, cpid and dj for processes with this bm whose product row
            // exists. GetProcessesByNumber applies the same filter with the full column set.
            string sql=string.Format("select g.id,g.mc,c.id as cpid,g.dj from gongxu as g,chanpin as c where g.cpid =c.id and g.bm='{0}'", Text(bm));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查找员工编号
        /// </summary>
        public DataSet getyuangongbm(string bm)
        {
            // Returns every yuangong row with this bm; getyuangongbh further down runs the
            // identical query.
            string sql=string.Format("select * from yuangong where bm='{0}'", Text(bm));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 根据名称查询操作员
        /// </summary>
        public DataSet GetOperatorsByName(string mc)
        {
            // Exact match on caozuoyuan.mc; every operator with that mc is returned.
            string sql=string.Format("select * from caozuoyuan where mc='{0}'", Text(mc));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 添加计件工资
        /// </summary>
        public int addgongzi(gongz gz)
        {
            // cpid, gxid, ygid, sl and czyid are unquoted and go through Number. dj, je, scrq and
            // lrrq are written as quoted strings through Text on both providers, not through
            // DateText and not inside #...#, so any '#' in them is kept.
            string sql = "insert into jijiangongzi(cpid,gxid,ygid,sl,dj,je,scrq,lrrq,czyid,bz) values ({0},{1},{2},{3},'{4}','{5}','{6}','{7}',{8},'{9}')";
            // Arguments must follow the placeholder order: {4} is dj and {5} is je. Swapping two
            // of them would store each value in the other's column without any error.
            sql = string.Format(sql, Number(gz.cpid), Number(gz.gxid), Number(gz.ygid), Number(gz.sl), Text(gz.dj), Text(gz.je), Text(gz.scrq), Text(gz.lrrq), Number(gz.czyid), Text(gz.bz));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 查询当天计件工资根据员工id
        /// </summary>
        public DataSet GetPieceWagesByEmployee(string ygid)
        {
            // Returns today's wage rows for one employee, using the same column set as
            // GetPieceWagesByDate.
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                // Uses {0} for both bounds, taking today's date from
                // DateTime.Now.ToShortDateString(), so the window runs from 00:00:00 to 23:59:59
                // of the local current day. That string follows the current culture's short date
                // pattern and does not pass through DateText. Rows come back highest jjgz.id
                // first.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>=#{0} 00:00:00# and scrq<=#{0} 23:59:59# and ygid={1} order by jjgz.id desc", System.DateTime.Now.ToShortDateString(), Number(ygid));
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                // The same today-only window in quoted strings, so the culture's short date
                // pattern must also be one SQL Server can read.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>='{0} 00:00:00' and scrq<='{0} 23:59:59' and ygid={1} order by jjgz.id desc", System.DateTime.Now.ToShortDateString(), Number(ygid));
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询当天计件工资根据工序
        /// </summary>
        public DataSet getjijiangongzigxid(string gxid)
        {
            // The same today-only, highest-id-first listing as GetPieceWagesByEmployee, filtered
            // on gxid instead of ygid.
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>=#{0} 00:00:00# and scrq<=#{0} 23:59:59# and gxid={1} order by jjgz.id desc", System.DateTime.Now.ToShortDateString(), Number(gxid));
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>='{0} 00:00:00' and scrq<='{0} 23:59:59' and gxid={1} order by jjgz.id desc", System.DateTime.Now.ToShortDateString(), Number(gxid));
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询工资总额通过时间
        /// </summary>
        public string GetTotalWages(string rq1,string rq2)
        {
            string sql;
            if (DataProvider == "1")
            {
                // Unlike the listing queries, no time of day is appended: rq1 and rq2 go in
                // exactly as given. A date-only rq2 therefore ends the range at the start of that
                // day, and callers must supply any time part themselves.
                sql = string.Format("select sum(je) as zgz from jijiangongzi where scrq>=#{0}# and scrq<=#{1}#", DateText(rq1), DateText(rq2));
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                // An aggregate without GROUP BY always yields one row, so Read succeeds even for
                // an empty range. SUM over no rows is NULL, and DBNull's ToString returns an empty
                // string. Rows with je 120.5 and 30 give zgz 150.5.
                if (odr.Read())
                {
                    return odr["zgz"].ToString();
                }
            }
            if (DataProvider == "0")
            {
                // SqlClient counterpart with quoted bounds; the same single-row aggregate rule
                // applies.
                sql = string.Format("select sum(je) as zgz from jijiangongzi where scrq>='{0}' and scrq<='{1}'", DateText(rq1), DateText(rq2));
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return sdr["zgz"].ToString();
                }
            }
            // Reached only when DataProvider is neither "1" nor "0", because each branch always
            // reads its one aggregate row and returns.
            return "";
        }
        /// <summary>
        /// 统计员工工资
        /// </summary>
        public DataSet GetWageSummaryByEmployee(string rq1, string rq2)
        {
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                // Groups the in-range rows by ygid and sums je into gz, giving one row per
                // employee with that employee's xm. The inner join drops wage rows whose ygid has
                // no yuangong row. As in GetTotalWages, no time is appended to the bounds. Three
                // rows for one ygid with je 10, 20 and 5 give one row with gz 35.
                string sql = string.Format("select SUM(je) as gz,jjgz.ygid ,y.xm from jijiangongzi as jjgz,yuangong as y where jjgz.ygid =y.id and jjgz.scrq>=#{0}# and jjgz.scrq<=#{1}# group by jjgz.ygid,y.xm", DateText(rq1), DateText(rq2));
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                // SQL Server text with the same grouping, differing only in quoted bounds instead
                // of #...#.
                string sql = string.Format("select SUM(je) as gz,jjgz.ygid ,y.xm from jijiangongzi as jjgz,yuangong as y where jjgz.ygid =y.id and jjgz.scrq>='{0}' and jjgz.scrq<='{1}' group by jjgz.ygid,y.xm", DateText(rq1), DateText(rq2));
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询员工工资通过员工ID
        /// </summary>
        public DataSet getjijiangongziyuangongid(string sj1, string sj2, string ygid)
        {
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                // Filters on jjgz.ygid directly and leaves yuangong out of the join, so rows have
                // no ygid or xm columns. Product, process and operator are still inner-joined, and
                // the range is widened to whole days as in GetPieceWagesByDate.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,c.mc as cpmc,g.mc as gxmc,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.czyid =cz.id and scrq>=#{0} 00:00:00# and scrq<=#{1} 23:59:59# and jjgz.ygid={2}", DateText(sj1), DateText(sj2), Number(ygid));
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                // SQL Server variant with quoted whole-day bounds and the same employee filter.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,c.mc as cpmc,g.mc as gxmc,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.czyid =cz.id and scrq>='{0} 00:00:00' and scrq<='{1} 23:59:59' and jjgz.ygid={2}", DateText(sj1), DateText(sj2), Number(ygid));
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询员工工资
        /// </summary>
        public int chaxunyuangonggz(string ygid)
        {
            // Returns 1 when any jijiangongzi row references this employee id. deleteyg does not
            // run this check itself; wage rows left pointing at a deleted employee drop out of
            // every listing that inner-joins yuangong.
            string sql = string.Format("select * from jijiangongzi where ygid={0}", Number(ygid));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 删除员工
        /// </summary>
        public int deleteyg(string ygid)
        {
            // Deletes one yuangong row by numeric id and leaves any jijiangongzi rows that
            // reference it in place.
            string sql = string.Format("delete from yuangong where id={0}", Number(ygid));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 查询计件工资中有无这种产品
        /// </summary>
        public int chaxunchanpingz(string cpid)
        {
            // Returns 1 when any jijiangongzi row references this product id. With chaxunchanpingx
            // and chaxunchanpincp, it covers the three columns in these queries that point at a
            // chanpin id.
            string sql = string.Format("select * from jijiangongzi where cpid={0}", Number(cpid));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 查询计件工资中有无这种工序
        /// </summary>
        public int chaxungongxugz(string gxid)
        {
            // Returns 1 when any jijiangongzi row references this process id, and 0 otherwise.
            string sql = string.Format("select * from jijiangongzi where gxid={0}", Number(gxid));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 查询产品下有无工序
        /// </summary>
        public int chaxunchanpingx(string cpid)
        {
            // Returns 1 when any gongxu row has this cpid. Such rows would vanish from the process
            // listings joined to chanpin if the product were deleted.
            string sql = string.Format("select * from gongxu where cpid={0}", Number(cpid));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 查询产品下有无下级产品
        /// </summary>
        public int chaxunchanpincp(string cpid)
        {
            // Returns 1 when any chanpin row has its jdid equal to this id, using the same filter
            // getchanpins lists.
            string sql = string.Format("select * from chanpin where jdid={0}", Number(cpid));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbDataReader odr = odc.ExecuteReader(CommandBehavior.CloseConnection);
                if (odr.Read())
                {
                    return 1;
                }
            }
            if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlDataReader sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
                if (sdr.Read())
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 删除产品
        /// </summary>
        public int deletecp(string cpid)
        {
            // Removes a chanpin row by id without checking references. Processes, wages or
            // products still holding that id stay in place, and the inner joins then leave those
            // rows out.
            string sql = string.Format("delete from chanpin where id={0}", Number(cpid));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 删除工序
        /// </summary>
        public int deletegx(string gxid)
        {
            // Removes one gongxu row by id; wage rows with that gxid remain but no longer appear
            // in the joined wage listings.
            string sql=string.Format("delete from gongxu where id={0}", Number(gxid));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 删除计件工资
        /// </summary>
        public int deletejjgz(string gzid)
        {
            // Removes a single wage record by id. No query in this class joins on jijiangongzi.id,
            // so no other row depends on it.
            string sql=string.Format("delete from jijiangongzi where id={0}", Number(gzid));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
        /// <summary>
        /// 根据姓名和编号查询员工
        /// </summary>
        public DataSet getyuangongxmbh(string xm, string bh)
        {
            // Both conditions must match exactly, so a row is returned only when xm and bm belong
            // to the same employee.
            string sql=string.Format("select * from yuangong where xm='{0}' and bm='{1}'", Text(xm), Text(bh));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询员工根据姓名
        /// </summary>
        public DataSet getyuangongxm(string xm)
        {
            // Exact match on yuangong.xm; every employee sharing that xm is returned.
            string sql=string.Format("select * from yuangong where xm='{0}'", Text(xm));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询员工根据编号
        /// </summary>
        public DataSet getyuangongbh(string bh)
        {
             // Same SQL and result as getyuangongbm: every yuangong row with this bm.
             string sql=string.Format("select * from yuangong where bm='{0}'", Text(bh));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询产品根据名称和编码
        /// </summary>
        public DataSet getchanpinmcbh(string mc, string bh)
        {
             // Exact match on both mc and bm of chanpin; a row is returned only when both belong
             // to one product.
             string sql=string.Format("select * from chanpin where mc='{0}' and bm='{1}'", Text(mc), Text(bh));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询产品根据名称
        /// </summary>
        public DataSet getchanpinmc(string mc)
        {
             // Exact match on chanpin.mc, returning all columns of each matching product.
             string sql=string.Format("select * from chanpin where mc='{0}'", Text(mc));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询产品根据编码
        /// </summary>
        public DataSet getchanpinbh(string bh)
        {
            // Exact match on chanpin.bm, returning all columns; chaxunchanpinbh tests the same
            // filter for existence only.
            string sql=string.Format("select * from chanpin where bm='{0}'", Text(bh));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询工序根据名称和编码
        /// </summary>
        public DataSet GetProcessesByNameAndCode(string mc, string bm)
        {
            // Uses the same join and column set as GetProcessesWithProduct, narrowed to rows where
            // both g.mc and g.bm match.
            string sql=string.Format("select g.id,c.id as cpid,c.mc as cpmc,g.bm,g.mc,g.zjm,g.dj,g.zt,g.bz from gongxu as g ,chanpin as c where g.cpid =c.id and g.mc='{0}' and g.bm='{1}'", Text(mc), Text(bm));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询工序根据工序名称
        /// </summary>
        public DataSet GetProcessesByName(string mc)
        {
            // Same joined listing filtered on g.mc only, so processes under different products
            // that share a name are all returned.
            string sql=string.Format("select g.id,c.id as cpid,c.mc as cpmc,g.bm,g.mc,g.zjm,g.dj,g.zt,g.bz from gongxu as g ,chanpin as c where g.cpid =c.id and g.mc='{0}'", Text(mc));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询工序根据编码
        /// </summary>
        public DataSet GetProcessesByNumber(string bm)
        {
            // Same joined listing filtered on g.bm only.
            string sql=string.Format("select g.id,c.id as cpid,c.mc as cpmc,g.bm,g.mc,g.zjm,g.dj,g.zt,g.bz from gongxu as g ,chanpin as c where g.cpid =c.id and g.bm='{0}'", Text(bm));
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询计件工资根据产品编码
        /// </summary>
        public DataSet GetPieceWagesByProductCode(string sj1, string sj2,string cpbh)
        {
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                // The GetPieceWagesByDate listing narrowed by c.bm, so the code is tested on the
                // joined chanpin row rather than on jijiangongzi. An unknown code returns an empty
                // table.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>=#{0} 00:00:00# and scrq<=#{1} 23:59:59# and c.bm='{2}'", DateText(sj1), DateText(sj2), Text(cpbh));
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                // SQL Server version with quoted whole-day bounds and the same product-code
                // filter.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>='{0} 00:00:00' and scrq<='{1} 23:59:59' and c.bm='{2}'", DateText(sj1), DateText(sj2), Text(cpbh));
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询计件工资根据工序编码
        /// </summary>
        public DataSet GetPieceWagesByProcessCode(string sj1, string sj2, string gxbh)
        {
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                // The same listing narrowed by g.bm on the joined gongxu row.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>=#{0} 00:00:00# and scrq<=#{1} 23:59:59# and g.bm='{2}'", DateText(sj1), DateText(sj2), Text(gxbh));
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                // SQL Server version of the process-code filter.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>='{0} 00:00:00' and scrq<='{1} 23:59:59' and g.bm='{2}'", DateText(sj1), DateText(sj2), Text(gxbh));
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 查询计件工资根据员工编码
        /// </summary>
        public DataSet GetPieceWagesByEmployeeCode(string sj1, string sj2, string ygbh)
        {
            DataSet ds = new DataSet();
            if (DataProvider == "1")
            {
                // The same listing narrowed by y.bm on the joined yuangong row.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>=#{0} 00:00:00# and scrq<=#{1} 23:59:59# and y.bm='{2}'", DateText(sj1), DateText(sj2), Text(ygbh));
                OleDbDataAdapter oda = new OleDbDataAdapter(sql, dh.Open());
                using OleDbConnection con = oda.SelectCommand.Connection;
                oda.Fill(ds);
                return ds;
            }
            else if (DataProvider == "0")
            {
                // SQL Server version of the employee-code filter.
                string sql = string.Format("select jjgz.id,c.id as cpid,g.id as gxid,y.id as ygid,c.mc as cpmc,g.mc as gxmc,y.xm,sl,jjgz.dj,je,scrq ,lrrq ,cz.mc as czy,jjgz.bz from jijiangongzi as jjgz,chanpin as c,gongxu as g,yuangong as y,caozuoyuan as cz where jjgz.cpid =c.id and jjgz.gxid =g.id and jjgz.ygid =y.id and jjgz.czyid =cz.id and scrq>='{0} 00:00:00' and scrq<='{1} 23:59:59' and y.bm='{2}'", DateText(sj1), DateText(sj2), Text(ygbh));
                SqlDataAdapter sda = new SqlDataAdapter(sql, DBHelp.Con());
                using SqlConnection con = sda.SelectCommand.Connection;
                sda.Fill(ds);
                return ds;
            }
            else return ds;
        }
        /// <summary>
        /// 修改系统状态
        /// </summary>
        public int UpdateSystemStatus(string zt)
        {
            // Stores the value in bz of the caozuoyuan row whose id is 1. Returns 0 if no such row
            // exists. Because updateczy also writes bz, editing that operator through it replaces
            // this value.
            string sql=string.Format("update caozuoyuan set bz='{0}' where id=1", Text(zt));
            if (DataProvider == "1")
            {
                OleDbCommand odc = new OleDbCommand(sql, dh.Open());
                using OleDbConnection con = odc.Connection;
                int i = odc.ExecuteNonQuery();
                return i;
            }
            else if (DataProvider == "0")
            {
                SqlCommand sc = new SqlCommand(sql, DBHelp.Con());
                using SqlConnection con = sc.Connection;
                int i = sc.ExecuteNonQuery();
                return i;
            }
            else return 0;
        }
    }
}
