/*
 * Stores the objects an action works with in a dictionary keyed by name. Get casts a stored value
 * to the requested type. A missing or null value either raises the engine's CONTEXT_VALUE_REQUIRED
 * exception or returns default(T).
 */
using System.Collections.Generic;
using VALRELIO.Workflow.ProcessRunTimeEngines;

namespace VALRELIO.Workflow.Common.Context
{
    /// <summary>
    /// 动作的场景，按名称存取动作用到的对象
    /// </summary>
    public class ActionContext
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// 从场景中取值，没有时：必需的抛出异常，非必需的返回默认值
        /// </summary>
        public T Get<T>(string name, bool required)
        {
            object value;
            // A key set to null counts as missing, so Set(name, null) makes a later required Get
            // throw. A value of another type makes the cast throw InvalidCastException.
            if (_values.TryGetValue(name, out value) && value != null)
                return (T)value;

            if (required)
                throw new VALRELIOProcessRunTimeEngineException("CONTEXT_VALUE_REQUIRED", name);
            return default(T);
        }

        /// <summary>
        /// 向场景中放入值
        /// </summary>
        public void Set(string name, object value)
        {
            _values[name] = value;
        }
    }
}
