using System.Data.SqlClient;
using System.Data.OleDb;
namespace 计件工资.DAL
{
    class DBHelp
    {
        /// <summary>
        /// Access 数据库连接字符串
        /// </summary>
        public static string Accesslianjie = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=jjgz.mdb";
        /// <summary>
        /// SQL Server 数据库连接字符串
        /// </summary>
        public static string Sqllianjie = "Data Source=.;Initial Catalog=jjgz;Integrated Security=True";
        /// <summary>
        /// 打开 Access 数据库连接
        /// </summary>
        public OleDbConnection Open()
        {
            OleDbConnection con = new OleDbConnection(Accesslianjie);
            con.Open();
            return con;
        }
        /// <summary>
        /// 打开 SQL Server 数据库连接
        /// </summary>
        public static SqlConnection Con()
        {
            SqlConnection con = new SqlConnection(Sqllianjie);
            con.Open();
            return con;
        }
    }
}
