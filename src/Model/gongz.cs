/*
 * Holds one piece-rate wage record as ten string properties with public getters and setters; this
 * class does no parsing, arithmetic or validation of them.
 */
namespace 计件工资.Model
{
    /// <summary>
    /// 计件工资
    /// </summary>
    public class gongz
    {
        public string cpid { get; set; }
        public string gxid { get; set; }
        public string ygid { get; set; }
        public string sl { get; set; }
        public string dj { get; set; }
        public string je { get; set; }
        public string scrq { get; set; }
        public string lrrq { get; set; }
        public string czyid { get; set; }
        public string bz { get; set; }
    }
}
