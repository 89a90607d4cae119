namespace Eldeto.Util
{
    public enum EM_MobileOperator
    {
        Unknow = 0, //未知
        ChinaMobile = 1, //中国移动
        ChinaUnion = 2, //中国联通
        ChinaTelcon = 3, //中国电信
    }
}
