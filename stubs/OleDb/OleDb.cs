// 替身：System.Data.OleDb（Access 的 Jet OLE DB 提供程序）只能在 Windows 上运行。
// 这里只有 DAL 调用的成员；SQL 交给 PostgreSQL（Npgsql）执行：
// 连接字符串 Data Source 的 Access 文件（jjgz.mdb）即同名（去掉扩展名）的 PostgreSQL 数据库，
// 服务器是 stubs/start 启动的那个（127.0.0.1，端口取环境变量 JJGZ_PGPORT，默认 55432）。
// Jet 的日期 #…# 改成 '…'，其余原样。每条命令借一个池中连接，读完即还。
using System.Data.Common;
using System.IO;
using System.Text;
using Npgsql;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal string PgLianjie;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        public void Open()
        {
            DbConnectionStringBuilder access = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            PgLianjie = new NpgsqlConnectionStringBuilder
            {
                Host = "127.0.0.1",
                Port = int.Parse(Environment.GetEnvironmentVariable("JJGZ_PGPORT") ?? "55432"),
                Username = "postgres",
                Database = Path.GetFileNameWithoutExtension(Convert.ToString(access["Data Source"])),
            }.ConnectionString;
            using NpgsqlConnection con = new NpgsqlConnection(PgLianjie);
            con.Open();
        }

        /// <summary>
        /// Jet 的日期 #…#（引号外）改成 '…'
        /// </summary>
        internal static string Jet(string sql)
        {
            StringBuilder sb = new StringBuilder(sql.Length);
            bool yinhao = false;
            foreach (char c in sql)
            {
                if (c == '\'') yinhao = !yinhao;
                sb.Append(c == '#' && !yinhao ? '\'' : c);
            }
            return sb.ToString();
        }

        internal DataTable Chaxun(string sql)
        {
            DataTable dt = new DataTable("Table");
            using NpgsqlConnection con = new NpgsqlConnection(PgLianjie);
            new NpgsqlDataAdapter(Jet(sql), con).Fill(dt);
            return dt;
        }

        internal int Zhixing(string sql)
        {
            using NpgsqlConnection con = new NpgsqlConnection(PgLianjie);
            con.Open();
            using NpgsqlCommand cmd = new NpgsqlCommand(Jet(sql), con);
            return cmd.ExecuteNonQuery();
        }
    }

    public class OleDbCommand
    {
        readonly string sql;
        readonly OleDbConnection con;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            sql = cmdText;
            con = connection;
        }

        public int ExecuteNonQuery() => con.Zhixing(sql);

        public OleDbDataReader ExecuteReader() => new OleDbDataReader(con.Chaxun(sql));
    }

    public class OleDbDataReader
    {
        readonly DataTable dt;
        int hang = -1;

        internal OleDbDataReader(DataTable table)
        {
            dt = table;
        }

        public bool Read() => ++hang < dt.Rows.Count;

        public object this[string name] => dt.Rows[hang][name];
    }

    public class OleDbDataAdapter
    {
        readonly string sql;
        readonly OleDbConnection con;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            sql = selectCommandText;
            con = selectConnection;
        }

        public int Fill(DataSet dataSet)
        {
            DataTable dt = con.Chaxun(sql);
            dataSet.Tables.Add(dt);
            return dt.Rows.Count;
        }
    }
}
