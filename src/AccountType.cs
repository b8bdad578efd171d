/// <summary>
/// Values 7 to 10 are unused; custom platform kinds start at 11, so TYPEn equals 10 plus n, e.g.
/// TYPE4 is 14. No member other than ANONYMOUS is 0, so an unset value reads as anonymous.
/// </summary>
public enum AccountType
{
    /// <summary>
    /// 匿名
    /// </summary>
    ANONYMOUS = 0,

    /// <summary>
    /// 自建账户
    /// </summary>
    REGISTERED = 1,

    ///<summary>
    ///新浪微博
    ///</summary>
    SINA_WEIBO = 2,

    /// <summary>
    /// QQ
    /// </summary>
    QQ = 3,

    /// <summary>
    /// QQ空间
    /// </summary>
    QQ_WEIBO = 4,

    /// <summary>
    /// 91账户
    /// </summary>
    ND91 = 5,

    /// <summary>
    /// 微信账户
    /// </summary>
    WEIXIN = 6,

    // 自定义平台标识。以 TYPE 开头
    /// <summary>
    /// TYPE1 标识721-uc 平台
    /// </summary>
    TYPE1 = 11,

    /// <summary>
    /// TYPE2 标识721-dangle 平台
    /// </summary>
    TYPE2 = 12,

    /// <summary>
    /// TYPE3 标识721-wdj 平台
    /// </summary>
    TYPE3 = 13,

    /// <summary>
    /// TYPE4 标识721-hlet 平台
    /// </summary>
    TYPE4 = 14,

    /// <summary>
    /// TYPE5 标识721-tt 平台
    /// </summary>
    TYPE5 = 15,

    /// <summary>
    /// TYPE6 标识721-qh360 平台
    /// </summary>
    TYPE6 = 16,

    /// <summary>
    /// TYPE7 标识721-app320 平台
    /// </summary>
    TYPE7 = 17,

    /// <summary>
    /// TYPE8 标识721-pps 平台.
    /// </summary>
    TYPE8 = 18,

    /// <summary>
    /// TYPE9 标识721-xqpk 平台
    /// </summary>
    TYPE9 = 19,

    /// <summary>
    /// TYPE10 标识721-kuqiu 平台
    /// </summary>
    TYPE10 = 20,

}
