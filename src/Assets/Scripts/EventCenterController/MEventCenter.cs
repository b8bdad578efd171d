/*
 * Keeps one static table from each MEventType to a single combined delegate, shared by every
 * caller in the process. AddListener checks the signature in OnListenerAdding and then combines
 * the new listener into the entry. RemoveListener checks in OnListenerRemoving, subtracts, and
 * then OnListenerRemoved drops the entry once it is empty. Broadcast fetches and casts the entry
 * through GetBroadcastCallBack, then invokes it. The three overloads of each method differ only in
 * how many arguments the listener takes.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.EventCenterController
{
    /// <summary>
    /// 事件中心: listeners of one event type share one CallBack signature; adding or removing a
    /// listener of another signature, or broadcasting with another signature, throws. Broadcasting
    /// an event that has no listener does nothing.
    /// </summary>
    public class MEventCenter
    {
        /// <summary>
        /// A key with a null value means no listeners. Such an entry exists between
        /// OnListenerAdding and the combine that follows it.
        /// </summary>
        private static Dictionary<MEventType, Delegate> m_EventTable = new Dictionary<MEventType, Delegate>();

        private static void OnListenerAdding(MEventType eventType, Delegate callBack)
        {
            // Creating the key first lets the indexer read in AddListener succeed for a new event
            // type instead of throwing KeyNotFoundException.
            if (!m_EventTable.ContainsKey(eventType))
            {
                m_EventTable.Add(eventType, null);
            }
            Delegate d = m_EventTable[eventType];
            // The check compares exact delegate types, so CallBack<int> and CallBack<string> on
            // one event throw. An empty entry accepts any signature.
            if (d != null && d.GetType() != callBack.GetType())
            {
                throw new Exception(string.Format("尝试为事件{0}添加不同类型的委托，当前事件所对应的委托是{1}，要添加的委托类型为{2}", eventType, d.GetType(), callBack.GetType()));
            }
        }

        private static bool OnListenerRemoving(MEventType eventType, Delegate callBack)
        {
            Delegate d;
            // Returning false turns the removal of a listener from an unknown or empty event into
            // a no-op.
            if (!m_EventTable.TryGetValue(eventType, out d) || d == null)
            {
                return false;
            }
            if (d.GetType() != callBack.GetType())
            {
                throw new Exception(string.Format("移除监听错误：尝试为事件{0}移除不同类型的委托，当前委托类型为{1}，要移除的委托类型为{2}", eventType, d.GetType(), callBack.GetType()));
            }
            return true;
        }

        private static void OnListenerRemoved(MEventType eventType)
        {
            // Subtracting the last listener leaves null. Removing the key then lets the event take
            // a new signature later.
            if (m_EventTable[eventType] == null)
            {
                m_EventTable.Remove(eventType);
            }
        }

        private static T GetBroadcastCallBack<T>(MEventType eventType) where T : Delegate
        {
            Delegate d;
            if (!m_EventTable.TryGetValue(eventType, out d) || d == null)
            {
                return null;
            }
            // The cast gives null only when the stored type differs, because the null entry was
            // already handled above.
            T callBack = d as T;
            if (callBack == null)
            {
                throw new Exception(string.Format("广播事件错误：事件{0}对应委托具有不同的类型", eventType));
            }
            return callBack;
        }

        //no parameters
        public static void AddListener(MEventType eventType, CallBack callBack)
        {
            OnListenerAdding(eventType, callBack);
            // Casting a null entry gives null, and null plus callBack is just callBack. Adding the
            // same method twice makes it run twice per Broadcast.
            m_EventTable[eventType] = (CallBack)m_EventTable[eventType] + callBack;
        }
        //Single parameters
        public static void AddListener<T>(MEventType eventType, CallBack<T> callBack)
        {
            OnListenerAdding(eventType, callBack);
            m_EventTable[eventType] = (CallBack<T>)m_EventTable[eventType] + callBack;
        }
        //two parameters
        public static void AddListener<T, X>(MEventType eventType, CallBack<T, X> callBack)
        {
            OnListenerAdding(eventType, callBack);
            m_EventTable[eventType] = (CallBack<T, X>)m_EventTable[eventType] + callBack;
        }

        //no parameters
        public static void RemoveListener(MEventType eventType, CallBack callBack)
        {
            if (OnListenerRemoving(eventType, callBack))
            {
                // Subtraction removes the last matching occurrence. If the listener is not in the
                // list, the entry stays unchanged.
                m_EventTable[eventType] = (CallBack)m_EventTable[eventType] - callBack;
                OnListenerRemoved(eventType);
            }
        }
        //single parameters
        public static void RemoveListener<T>(MEventType eventType, CallBack<T> callBack)
        {
            if (OnListenerRemoving(eventType, callBack))
            {
                m_EventTable[eventType] = (CallBack<T>)m_EventTable[eventType] - callBack;
                OnListenerRemoved(eventType);
            }
        }
        //two parameters
        public static void RemoveListener<T, X>(MEventType eventType, CallBack<T, X> callBack)
        {
            if (OnListenerRemoving(eventType, callBack))
            {
                m_EventTable[eventType] = (CallBack<T, X>)m_EventTable[eventType] - callBack;
                OnListenerRemoved(eventType);
            }
        }

        //no parameters
        public static void Broadcast(MEventType eventType)
        {
            CallBack callBack = GetBroadcastCallBack<CallBack>(eventType);
            if (callBack != null)
            {
                // Listeners run in the order they were added. If one throws, the ones after it do
                // not run.
                callBack();
            }
        }
        //single parameters
        public static void Broadcast<T>(MEventType eventType, T arg)
        {
            CallBack<T> callBack = GetBroadcastCallBack<CallBack<T>>(eventType);
            if (callBack != null)
            {
                callBack(arg);
            }
        }
        //two parameters
        public static void Broadcast<T, X>(MEventType eventType, T arg1, X arg2)
        {
            CallBack<T, X> callBack = GetBroadcastCallBack<CallBack<T, X>>(eventType);
            if (callBack != null)
            {
                callBack(arg1, arg2);
            }
        }
    }
}
