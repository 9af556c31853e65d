/*
 * Holds one process record as eight string properties with public getters and setters; nothing
 * here parses, checks or links their values.
 */
namespace 计件工资.Model
{
    /// <summary>
    /// 工序
    /// </summary>
    public class gongx
    {
        public string id { get; set; }
        public string cpid { get; set; }
        public string bm { get; set; }
        public string mc { get; set; }
        public string zjm { get; set; }
        public string dj { get; set; }
        public string zt { get; set; }
        public string bz { get; set; }
    }
}
