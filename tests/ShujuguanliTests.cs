// 计件工资数据层的测试：每项功能一个测试，两种数据库（"0" SQL Server，"1" Access）各跑一次。
// 先运行 stubs/start 启动替身。
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;
using 计件工资.DAL;
using 计件工资.Model;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// Every test makes its rows with fresh random codes, and date tests use a random year, so
    /// results do not depend on rows left by earlier runs.
    /// </summary>
    public class ShujuguanliTests
    {
        /// <summary>
        /// Runs once before any test, so every shujuguanli call goes to the servers started by
        /// stubs/start.
        /// </summary>
        static ShujuguanliTests()
        {
            DBHelp.Sqllianjie = "Data Source=127.0.0.1," + (Environment.GetEnvironmentVariable("JJGZ_SQLPORT") ?? "14330") + ";Initial Catalog=jjgz;User ID=sa;Password=jjgz";
            DBHelp.Accesslianjie = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=jjgz.mdb";
        }

        /// <summary>
        /// DataProvider is static, so each call switches the database for all instances. This is
        /// why the assembly turns off parallel test runs.
        /// </summary>
        static shujuguanli Sj(string db)
        {
            shujuguanli.DataProvider = db;
            return new shujuguanli();
        }

        /// <summary>
        /// Adds the first 8 hex digits of a new Guid to the prefix, e.g. "CP" gives something like
        /// "CP3f2a9c01".
        /// </summary>
        static string Bh(string qian) => qian + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// 一个别的测试不用的年份，使日期范围里只有本测试的记录
        /// </summary>
        static string Nian() => Random.Shared.Next(2100, 9999).ToString();

        static DataRowCollection Rows(DataSet ds) => ds.Tables[0].Rows;

        static string Id(DataSet ds) => Rows(ds)[0]["id"].ToString();

        /// <summary>
        /// Returns the column's values as strings, in the order the rows come back.
        /// </summary>
        static string[] Col(DataSet ds, string col) => Rows(ds).Cast<DataRow>().Select(r => r[col].ToString()).ToArray();

        /// <summary>
        /// 新建产品、其下工序、员工，返回 (cpid, gxid, ygid, 产品编号, 工序编号, 员工编号)
        /// </summary>
        static (string cpid, string gxid, string ygid, string cpbm, string gxbm, string ygbm) Jichu(shujuguanli sj)
        {
            // Creates a top-level product (jdid "0"), a process under it priced at 1.5, and an
            // employee. Each id is read back by its code.
            string cpbm = Bh("CP"), gxbm = Bh("GX"), ygbm = Bh("YG");
            sj.addchanpin(new chanp { jdid = "0", bm = cpbm, mc = "衬衫", zt = "正常", bz = "" });
            string cpid = Id(sj.getchanpinbh(cpbm));
            sj.AddProcess(new gongx { cpid = cpid, bm = gxbm, mc = "缝袖", zjm = "FX", dj = "1.5", zt = "正常", bz = "" });
            sj.addyuangong(new Employee { bm = ygbm, xm = "张三", gz = "缝纫工", cj = "一车间", zw = "", yhzh = "", sfzh = "", zt = "在职", bz = "" });
            return (cpid, Id(sj.GetProcessesByCode(gxbm)), Id(sj.getyuangongbm(ygbm)), cpbm, gxbm, ygbm);
        }

        static int Gongzi(shujuguanli sj, (string cpid, string gxid, string ygid, string, string, string) j, string sl, string scrq)
        {
            // The amount is quantity × 1.5, e.g. "10" gives 15.0. The price is fixed to match the
            // process made in Jichu.
            return sj.addgongzi(new gongz { cpid = j.cpid, gxid = j.gxid, ygid = j.ygid, sl = sl, dj = "1.5", je = (decimal.Parse(sl) * 1.5m).ToString(), scrq = scrq, lrrq = scrq, czyid = "1", bz = "" });
        }

        [Theory, InlineData("0"), InlineData("1")]
        public void Chanpin(string db)
        {
            shujuguanli sj = Sj(db);
            string bm = Bh("CP"), mc = Bh("产品");
            // Counting by code gives 0 before the insert and 1 after it, so these counts serve as
            // existence checks.
            Assert.Equal(0, sj.chaxunchanpinbh(bm));
            Assert.Equal(1, sj.addchanpin(new chanp { jdid = "0", bm = bm, mc = mc, zt = "正常", bz = "" }));
            Assert.Equal(1, sj.chaxunchanpinbh(bm));
            Assert.Equal(1, sj.chaxunchanpinmc(mc));
            string id = Id(sj.getchanpinbh(bm));
            Assert.Contains(bm, Col(sj.getchanpin(), "bm"));
            Assert.Equal(new[] { bm }, Col(sj.getchanpinmcbh(mc, bm), "bm"));
            Assert.Equal(new[] { bm }, Col(sj.getchanpinmc(mc), "bm"));
            Assert.Equal(1, sj.updatechanpin(new chanp { id = id, zt = "停用", bz = "改" }));
            Assert.Equal(new[] { "停用" }, Col(sj.getchanpinid(id), "zt"));

            // Counts child products whose jdid is this product's id. The count goes from 0 to 1
            // once a child is added with jdid = id.
            Assert.Equal(0, sj.chaxunchanpincp(id));
            sj.addchanpin(new chanp { jdid = id, bm = bm + "Z", mc = mc + "Z", zt = "正常", bz = "" });
            Assert.Equal(1, sj.chaxunchanpincp(id));
            Assert.Equal(new[] { bm + "Z" }, Col(sj.getchanpins(id), "bm"));

            var j = Jichu(sj);
            // Jichu's product has one process. Its wage count only becomes 1 after a wage row is
            // entered.
            Assert.Equal(1, sj.chaxunchanpingx(j.cpid));
            Assert.Equal(0, sj.chaxunchanpingz(j.cpid));
            Gongzi(sj, j, "1", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            Assert.Equal(1, sj.chaxunchanpingz(j.cpid));

            // Deleting by id returns 1, and afterwards the lookup by id finds no rows.
            Assert.Equal(1, sj.deletecp(id));
            Assert.Empty(Rows(sj.getchanpinid(id)));
        }

        [Theory, InlineData("0"), InlineData("1")]
        public void Gongxu(string db)
        {
            shujuguanli sj = Sj(db);
            var j = Jichu(sj);
            string bm = Bh("GX"), mc = Bh("工序");
            Assert.Equal(0, sj.chaxungongxubh(bm));
            Assert.Equal(1, sj.AddProcess(new gongx { cpid = j.cpid, bm = bm, mc = mc, zjm = "SL", dj = "2.25", zt = "正常", bz = "" }));
            Assert.Equal(1, sj.chaxungongxubh(bm));
            Assert.Equal(1, sj.chaxungongxumc(mc));
            // The product's processes are expected newest first: the one just added comes before
            // Jichu's.
            Assert.Equal(new[] { bm, j.gxbm }, Col(sj.getgongxuid(j.cpid), "bm"));
            DataRow g = Rows(sj.GetProcessesWithProduct()).Cast<DataRow>().Single(r => r["bm"].ToString() == bm);
            Assert.Equal("衬衫", g["cpmc"]);
            Assert.Equal(new[] { bm }, Col(sj.GetProcessesByNameAndCode(mc, bm), "bm"));
            Assert.Equal(new[] { bm }, Col(sj.GetProcessesByName(mc), "bm"));
            Assert.Equal(new[] { mc }, Col(sj.GetProcessesByNumber(bm), "mc"));

            DataRow z = Rows(sj.GetProcessesByCode(bm))[0];
            // "2.25" comes back as the decimal 2.25, along with the name and the owning product
            // id.
            Assert.Equal((mc, j.cpid, 2.25m), (z["mc"].ToString(), z["cpid"].ToString(), (decimal)z["dj"]));
            string id = z["id"].ToString();
            // The update object carries only the id and the editable fields. The new price "3"
            // reads back as 3m.
            Assert.Equal(1, sj.updategx(new gongx { id = id, zjm = "XG", dj = "3", zt = "停用", bz = "" }));
            Assert.Equal(3m, (decimal)Rows(sj.GetProcessesByCode(bm))[0]["dj"]);

            // Counts wage rows that use the process. The count is 0 before Gongzi and 1 after it.
            Assert.Equal(0, sj.chaxungongxugz(j.gxid));
            Gongzi(sj, j, "1", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            Assert.Equal(1, sj.chaxungongxugz(j.gxid));
            Assert.Equal(1, sj.deletegx(id));
            Assert.Equal(0, sj.chaxungongxubh(bm));
        }

        [Theory, InlineData("0"), InlineData("1")]
        public void Yuangong(string db)
        {
            shujuguanli sj = Sj(db);
            string bm = Bh("YG"), xm = Bh("李四");
            Assert.Equal(0, sj.chaxunyuangong(bm));
            Assert.Equal(1, sj.addyuangong(new Employee { bm = bm, xm = xm, gz = "烫工", cj = "二车间", zw = "组长", yhzh = "6222", sfzh = "3301", zt = "在职", bz = "" }));
            Assert.Equal(1, sj.chaxunyuangong(bm));
            string id = Id(sj.getyuangongbm(bm));
            Assert.Contains(bm, Col(sj.getyuangong(), "bm"));
            Assert.Equal(new[] { "二车间" }, Col(sj.getyuangong(id), "cj"));
            Assert.Equal(new[] { bm }, Col(sj.getyuangongxmbh(xm, bm), "bm"));
            Assert.Equal(new[] { bm }, Col(sj.getyuangongxm(xm), "bm"));
            Assert.Equal(new[] { xm }, Col(sj.getyuangongbh(bm), "xm"));
            // Employees are updated by id. The change to zt ("离职") is checked through the lookup
            // by id.
            Assert.Equal(1, sj.updateyg(new Employee { id = id, xm = xm, gz = "烫工", cj = "三车间", zw = "", yhzh = "", sfzh = "", zt = "离职", bz = "" }));
            Assert.Equal(new[] { "离职" }, Col(sj.getyuangong(id), "zt"));

            var j = Jichu(sj);
            Assert.Equal(0, sj.chaxunyuangonggz(j.ygid));
            Gongzi(sj, j, "1", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            Assert.Equal(1, sj.chaxunyuangonggz(j.ygid));
            Assert.Equal(1, sj.deleteyg(id));
            Assert.Equal(0, sj.chaxunyuangong(bm));
        }

        [Theory, InlineData("0"), InlineData("1")]
        public void Caozuoyuan(string db)
        {
            shujuguanli sj = Sj(db);
            string bm = Bh("CZ"), mc = Bh("王五");
            Assert.Equal(0, sj.chaxunzhanghao(bm));
            // Operators are added, updated and deleted by their code bm, not by id.
            Assert.Equal(1, sj.AddOperator(new Operator { bm = bm, mc = mc, mm = "123", bz = "" }));
            Assert.Equal(1, sj.chaxunzhanghao(bm));
            Assert.Contains(bm, Col(sj.GetOperators(), "bm"));
            Assert.Equal(1, sj.updateczy(new Operator { bm = bm, mc = mc, mm = "456", bz = "改" }));
            Assert.Equal(new[] { "456" }, Col(sj.GetOperatorsByName(mc), "mm"));
            Assert.Equal(1, sj.deleteczy(bm));
            Assert.Equal(0, sj.chaxunzhanghao(bm));
            // 每次调用后连接都还回池中（池默认 100 个），连用一百多次也不会等不到连接
            for (int k = 0; k < 101; k++)
            {
                Assert.Equal(0, sj.chaxunzhanghao(bm));
                Assert.Equal(0, sj.deleteczy(bm));
                Assert.NotEmpty(Rows(sj.GetOperators()));
            }

            string zt = Bh("状态");
            // Writes the text into bz of the operator whose id is 1, which is read back through
            // GetOperators.
            Assert.Equal(1, sj.UpdateSystemStatus(zt));
            Assert.Equal(zt, Rows(sj.GetOperators()).Cast<DataRow>().Single(r => r["id"].ToString() == "1")["bz"]);
        }

        [Theory, InlineData("0"), InlineData("1")]
        public void Luru(string db)
        {
            shujuguanli sj = Sj(db);
            var j = Jichu(sj);
            string now = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            // Two records are entered today and one yesterday. Only today's two should appear in
            // the employee's list.
            Assert.Equal(1, Gongzi(sj, j, "10", now));
            Assert.Equal(1, Gongzi(sj, j, "20", now));
            Gongzi(sj, j, "30", DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd HH:mm:ss"));

            DataSet yg = sj.GetPieceWagesByEmployee(j.ygid);
            // Rows come newest first, so 20 comes before 10, and yesterday's 30 is left out.
            // Amounts come back with two decimals: "30.0" is read as "30.00".
            Assert.Equal(new[] { "20", "10" }, Col(yg, "sl"));
            Assert.Equal(new[] { "30.00", "15.00" }, Col(yg, "je"));
            // The joined names come from the employee, process and product, plus the operator with
            // id "1", named "管理员".
            Assert.Equal(new[] { "张三", "缝袖", "衬衫", "管理员" }, new[] { "xm", "gxmc", "cpmc", "czy" }.Select(c => Rows(yg)[0][c].ToString()));
            Assert.Equal(new[] { "20", "10" }, Col(sj.getjijiangongzigxid(j.gxid), "sl"));

            // Deletes the first row, the 20 one, by its id. Only the 10 row remains.
            Assert.Equal(1, sj.deletejjgz(Id(yg)));
            Assert.Equal(new[] { "10" }, Col(sj.GetPieceWagesByEmployee(j.ygid), "sl"));
        }

        [Theory, InlineData("0"), InlineData("1")]
        public void Chaxun(string db)
        {
            shujuguanli sj = Sj(db);
            // Random.Next's upper bound is exclusive, so the year lies between 2100 and 9998.
            string nian = Nian();
            var j = Jichu(sj);
            Gongzi(sj, j, "1", nian + "/03/01 08:00:00");
            Gongzi(sj, j, "2", nian + "/03/02 23:30:00");
            Gongzi(sj, j, "3", nian + "/03/03 00:00:00");
            // The bounds are dates without a time. The 23:30 record on the last day must still
            // match, while the one at 00:00 the next day must not.
            string d1 = nian + "/03/01", d2 = nian + "/03/02";
            // 最后一天整天都在范围内，次日不在
            Assert.Equal(new[] { "1", "2" }, Col(sj.GetPieceWagesByDate(d1, d2), "sl").OrderBy(s => s));
            Assert.Equal(new[] { "1", "2" }, Col(sj.GetPieceWagesByProductCode(d1, d2, j.cpbm), "sl").OrderBy(s => s));
            Assert.Equal(new[] { "1", "2" }, Col(sj.GetPieceWagesByProcessCode(d1, d2, j.gxbm), "sl").OrderBy(s => s));
            Assert.Equal(new[] { "1", "2" }, Col(sj.GetPieceWagesByEmployeeCode(d1, d2, j.ygbm), "sl").OrderBy(s => s));
            DataSet yg = sj.getjijiangongziyuangongid(d1, d2, j.ygid);
            Assert.Equal(new[] { "1", "2" }, Col(yg, "sl").OrderBy(s => s));
            Assert.Equal(new[] { "衬衫", "缝袖" }, new[] { "cpmc", "gxmc" }.Select(c => Rows(yg)[0][c].ToString()));
        }

        [Theory, InlineData("0"), InlineData("1")]
        public void Tongji(string db)
        {
            shujuguanli sj = Sj(db);
            string nian = Nian();
            // These bounds carry explicit times and cover the whole of May.
            string d1 = nian + "/05/01 00:00:00", d2 = nian + "/05/31 23:59:59";
            // With no rows in the range, the total is an empty string, not "0".
            Assert.Equal("", sj.GetTotalWages(d1, d2));
            var a = Jichu(sj);
            var b = Jichu(sj);
            // Employee a earns 10 × 1.5 + 4 × 1.5 = 21. Employee b earns 2 × 1.5 = 3 in May; its
            // June 1 record is outside the range. The total is 24.
            Gongzi(sj, a, "10", nian + "/05/01 09:00:00");
            Gongzi(sj, a, "4", nian + "/05/31 18:00:00");
            Gongzi(sj, b, "2", nian + "/05/15 09:00:00");
            Gongzi(sj, b, "100", nian + "/06/01 09:00:00");
            // The total is asked for 101 times, more than the default pool of 100, to check that
            // each call gives its connection back.
            for (int k = 0; k < 101; k++) Assert.Equal(24m, decimal.Parse(sj.GetTotalWages(d1, d2)));
            DataSet hz = sj.GetWageSummaryByEmployee(d1, d2);
            Assert.Equal(new[] { a.ygid + "=21.00", b.ygid + "=3.00" },
                Rows(hz).Cast<DataRow>().OrderBy(r => (int)r["ygid"]).Select(r => r["ygid"] + "=" + r["gz"]));
            Assert.Equal(new[] { "张三", "张三" }, Col(hz, "xm"));
        }

        [Fact]
        public void WeizhiShujuku()
        {
            // An unknown provider "9" gives an empty DataSet, 0 or "" instead of throwing.
            shujuguanli sj = Sj("9");
            Assert.Empty(sj.getchanpin().Tables);
            Assert.Empty(sj.GetPieceWagesByDate("2001/03/01", "2001/03/02").Tables);
            Assert.Equal(0, sj.addchanpin(new chanp { jdid = "0", bm = "X", mc = "X", zt = "", bz = "" }));
            Assert.Equal(0, sj.chaxunzhanghao("admin"));
            Assert.Equal("", sj.GetTotalWages("2001/01/01", "2001/12/31"));
        }

        [Theory, InlineData("0"), InlineData("1")]
        public void Guize(string db)
        {
            shujuguanli sj = Sj(db);
            // Text()：单引号照原样存取
            string bm = Bh("O'"), xm = "O'Neil" + bm;
            // The code, name and remark all contain a single quote. They must be stored and
            // matched exactly.
            Assert.Equal(1, sj.addyuangong(new Employee { bm = bm, xm = xm, gz = "", cj = "", zw = "", yhzh = "", sfzh = "", zt = "", bz = "it's" }));
            Assert.Equal(1, sj.chaxunyuangong(bm));
            Assert.Equal(new[] { xm }, Col(sj.getyuangongxmbh(xm, bm), "xm"));
            // Number()：非数字为 NULL，什么也不匹配、不改动，也不报错
            Assert.Empty(Rows(sj.getyuangong("1 or 1=1")));
            Assert.Equal(0, sj.deleteyg("0 or 1=1"));
            Assert.Equal(0, sj.chaxunchanpingx("abc"));
            // The employee still exists, so the "0 or 1=1" delete removed nothing.
            Assert.Equal(1, sj.chaxunyuangong(bm));
            // DateText()：去掉 #
            var j = Jichu(sj);
            Gongzi(sj, j, "7", "2005/07/07 12:00:00");
            // Both bounds name the same day with stray # signs. The 12:00 record still matches
            // because the end day counts in full.
            Assert.Equal(new[] { "7" }, Col(sj.GetPieceWagesByEmployeeCode("2005/07/07#", "#2005/07/07", j.ygbm), "sl"));
            // 数据库拒绝的语句抛出异常（SQL Server 为 SqlException），之后照常可用
            Exception e = Assert.ThrowsAny<Exception>(() => sj.addgongzi(new gongz { cpid = j.cpid, gxid = j.gxid, ygid = j.ygid, sl = "1", dj = "一元", je = "1", scrq = "2005/07/07", lrrq = "2005/07/07", czyid = "1", bz = "" }));
            if (db == "0") Assert.IsType<SqlException>(e);
            // After the failed insert, the same query still works and still finds only the "7"
            // row, so the failed record was not added.
            Assert.Equal(new[] { "7" }, Col(sj.GetPieceWagesByEmployeeCode("2005/07/07", "2005/07/07", j.ygbm), "sl"));
        }
    }
}
