using System.Text;

namespace Eldeto.Util
{
    public static class UtilString
    {
        /// <summary>
        /// 共享的 StringBuilder,使用前由调用者清空 (sb.Length = 0)
        /// </summary>
        public static readonly StringBuilder StringBuilder = new StringBuilder();
    }
}
