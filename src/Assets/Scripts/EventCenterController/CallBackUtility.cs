/*
 * Declares void delegate types that take zero to five generic arguments, one per arity, for
 * callbacks in the EventCenterController namespace.
 */
using UnityEngine;

namespace Assets.Scripts.EventCenterController
{
    #region 委托容器

    public delegate void CallBack();
    public delegate void CallBack<T>(T arg);
    public delegate void CallBack<T, X>(T arg1, X arg2);
    public delegate void CallBack<T, X, Y>(T arg1, X arg2, Y arg3);
    public delegate void CallBack<T, X, Y, Z>(T arg1, X arg2, Y arg3, Z arg4);
    public delegate void CallBack<T, X, Y, Z, W>(T arg1, X arg2, Y arg3, Z arg4, W arg5);
    #endregion

}
