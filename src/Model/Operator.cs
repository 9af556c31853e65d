/*
 * Holds one operator record as four string properties, with no checks or conversion.
 */
namespace 计件工资.Model
{
    /// <summary>
    /// 操作员
    /// </summary>
    public class Operator
    {
        public string bm { get; set; }
        public string mc { get; set; }
        public string mm { get; set; }
        public string bz { get; set; }
    }
}
