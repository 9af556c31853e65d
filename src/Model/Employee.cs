/*
 * Holds one employee record as ten string properties with public getters and setters; this class
 * does no parsing, conversion or validation of them.
 */
namespace 计件工资.Model
{
    /// <summary>
    /// 员工
    /// </summary>
    public class Employee
    {
        public string id { get; set; }
        public string bm { get; set; }
        public string xm { get; set; }
        public string gz { get; set; }
        public string cj { get; set; }
        public string zw { get; set; }
        public string yhzh { get; set; }
        public string sfzh { get; set; }
        public string zt { get; set; }
        public string bz { get; set; }
    }
}
