// 示例：像调用者那样使用计件工资数据层。先运行 stubs/start；参数 "0" SQL Server，"1" Access。
using System;
using System.Data;
using 计件工资.DAL;
using 计件工资.Model;

// DBHelp keeps both connection strings in static fields, so they must be set before the first data
// call. The SQL Server port falls back to 14330 when JJGZ_SQLPORT is unset.
DBHelp.Sqllianjie = "Data Source=127.0.0.1," + (Environment.GetEnvironmentVariable("JJGZ_SQLPORT") ?? "14330") + ";Initial Catalog=jjgz;User ID=sa;Password=jjgz";
DBHelp.Accesslianjie = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=jjgz.mdb";
// With no argument the provider is "0". The static DataProvider is set before the shujuguanli
// instance is created.
shujuguanli.DataProvider = args.Length > 0 ? args[0] : "0";
shujuguanli sj = new shujuguanli();
// The time of day to the millisecond, e.g. "103015123", makes the codes CP…, GX… and YG… differ
// between runs at different times.
string bh = DateTime.Now.ToString("HHmmssfff");

sj.addchanpin(new chanp { jdid = "0", bm = "CP" + bh, mc = "衬衫", zt = "正常", bz = "" });
// The add call's result is not used. The new row's id is read back by looking the product up by
// its code.
string cpid = sj.getchanpinbh("CP" + bh).Tables[0].Rows[0]["id"].ToString();
sj.AddProcess(new gongx { cpid = cpid, bm = "GX" + bh, mc = "缝袖", zjm = "FX", dj = "1.50", zt = "正常", bz = "" });
DataRow gx = sj.GetProcessesByCode("GX" + bh).Tables[0].Rows[0];
sj.addyuangong(new Employee { bm = "YG" + bh, xm = "张三", gz = "缝纫工", cj = "一车间", zw = "", yhzh = "", sfzh = "", zt = "在职", bz = "" });
string ygid = sj.getyuangongbm("YG" + bh).Tables[0].Rows[0]["id"].ToString();

string now = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
foreach (int sl in new[] { 10, 20 })
{
    // The unit price comes from the stored process row as a decimal. The amount is quantity times
    // price, e.g. 10 × 1.50 = 15.00 and 20 × 1.50 = 30.00.
    decimal dj = (decimal)gx["dj"];
    sj.addgongzi(new gongz { cpid = cpid, gxid = gx["id"].ToString(), ygid = ygid, sl = sl.ToString(), dj = dj.ToString(), je = (sl * dj).ToString(), scrq = now, lrrq = now, czyid = "1", bz = "" });
}

Console.WriteLine("张三今天的计件：");
foreach (DataRow r in sj.GetPieceWagesByEmployee(ygid).Tables[0].Rows)
{
    Console.WriteLine("  {0} {1} {2} 数量 {3} 单价 {4} 金额 {5}", r["scrq"], r["cpmc"], r["gxmc"], r["sl"], r["dj"], r["je"]);
}
// Today's range runs from 00:00:00 to 23:59:59, so it covers both rows entered above.
string today = DateTime.Now.ToString("yyyy/MM/dd");
Console.WriteLine("今天的工资总额：" + sj.GetTotalWages(today + " 00:00:00", today + " 23:59:59"));
