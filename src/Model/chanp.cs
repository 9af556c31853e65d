/*
 * Holds one product record as six plain string properties, set and read freely with no validation
 * or conversion.
 */
namespace 计件工资.Model
{
    /// <summary>
    /// 产品
    /// </summary>
    public class chanp
    {
        public string id { get; set; }
        public string jdid { get; set; }
        public string bm { get; set; }
        public string mc { get; set; }
        public string zt { get; set; }
        public string bz { get; set; }
    }
}
