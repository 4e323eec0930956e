using System.Collections.Generic;

namespace Core.Module
{
    /// <summary> 记录要修改的属性, 由CallbackVo.Modify应用("Type", "Data") </summary>
    public class PropModifier
    {
        private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

        public void Set(string key, object value)
        {
            mValues[key] = value;
        }

        internal bool TryGet(string key, out object value)
        {
            return mValues.TryGetValue(key, out value);
        }

        internal void Clear()
        {
            mValues.Clear();
        }
    }
}
