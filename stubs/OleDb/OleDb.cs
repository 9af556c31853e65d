// 替身：System.Data.OleDb（Access 的 Jet OLE DB 提供程序）只能在 Windows 上运行。
// 这里只有 DAL 调用的成员；SQL 交给 PostgreSQL（Npgsql）执行：
// 连接字符串 Data Source 的 Access 文件（jjgz.mdb）即同名（去掉扩展名）的 PostgreSQL 数据库，
// 服务器是 stubs/start 启动的那个（127.0.0.1，端口取环境变量 JJGZ_PGPORT，默认 55432）。
// Jet 的日期 #…# 改成 '…'，其余原样。Open() 从池中借一个连接，Close()/Dispose() 才还。
using System.Data.Common;
using System.IO;
using System.Text;
using Npgsql;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        NpgsqlConnection pg;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        public void Open()
        {
            DbConnectionStringBuilder access = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            string pgLianjie = new NpgsqlConnectionStringBuilder
            {
                Host = "127.0.0.1",
                Port = int.Parse(Environment.GetEnvironmentVariable("JJGZ_PGPORT") ?? "55432"),
                Username = "postgres",
                Database = Path.GetFileNameWithoutExtension(Convert.ToString(access["Data Source"])),
            }.ConnectionString;
            pg = new NpgsqlConnection(pgLianjie);
            pg.Open();
        }

        public void Close() => pg?.Dispose();

        public void Dispose() => Close();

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
            new NpgsqlDataAdapter(Jet(sql), pg).Fill(dt);
            return dt;
        }

        internal int Zhixing(string sql)
        {
            using NpgsqlCommand cmd = new NpgsqlCommand(Jet(sql), pg);
            return cmd.ExecuteNonQuery();
        }
    }

    public class OleDbCommand
    {
        internal readonly string sql;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            sql = cmdText;
            Connection = connection;
        }

        public OleDbConnection Connection { get; }

        public int ExecuteNonQuery() => Connection.Zhixing(sql);

        /// <summary>
        /// The whole result is read into a DataTable before the reader is returned, unlike the real
        /// OleDbDataReader, which reads rows from the provider as Read advances.
        /// </summary>
        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OleDbDataReader(Connection.Chaxun(sql), behavior == CommandBehavior.CloseConnection ? Connection : null);
        }
    }

    public class OleDbDataReader : IDisposable
    {
        readonly DataTable dt;
        readonly OleDbConnection guanbi;
        int hang = -1;

        internal OleDbDataReader(DataTable table, OleDbConnection closeConnection)
        {
            dt = table;
            guanbi = closeConnection;
        }

        public void Dispose() => guanbi?.Close();

        public bool Read() => ++hang < dt.Rows.Count;

        public object this[string name] => dt.Rows[hang][name];
    }

    public class OleDbDataAdapter
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; }

        /// <summary>
        /// The stub runs the query on the connection as it is and never opens or closes it, unlike
        /// the real OleDbDataAdapter.Fill, which opens a closed connection itself and closes it
        /// afterwards.
        /// </summary>
        public int Fill(DataSet dataSet)
        {
            DataTable dt = SelectCommand.Connection.Chaxun(SelectCommand.sql);
            dataSet.Tables.Add(dt);
            return dt.Rows.Count;
        }
    }
}
