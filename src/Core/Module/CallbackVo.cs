using Core.Utils;

namespace Core.Module
{
    /// <summary>
    /// 事件/通知/消息回调的参数. 派发器为每个监听者生成一个, 带着该监听者注册时的level/autoRemove/cancelable/group.
    /// 可取消的监听者调用Cancel()后, 派发器不再通知后面的监听者.
    /// </summary>
    public class CallbackVo
    {
        private readonly PropModifier mModifier;

        public CallbackVo(string type, object data, object target, object sender, uint level, bool autoRemove,
            bool cancelable, PropModifier modifier, string group, int order)
        {
            Type = type;
            Data = data;
            Target = target;
            Sender = sender;
            Level = level;
            AutoRemove = autoRemove;
            Cancelable = cancelable;
            mModifier = modifier;
            Group = group;
            Order = order;
        }

        public string Type { get; private set; }

        /// <summary> DispatchEvent的参数(object[]), 或通知/消息的单个数据 </summary>
        public object Data { get; private set; }

        public object Target { get; private set; }

        public object Sender { get; private set; }

        public uint Level { get; private set; }

        public bool AutoRemove { get; private set; }

        public bool Cancelable { get; private set; }

        public string Group { get; private set; }

        public int Order { get; private set; }

        public bool Canceled { get; private set; }

        /// <summary> 停止派发(只对cancelable的监听者有效) </summary>
        public void Cancel()
        {
            if (Cancelable)
            {
                Canceled = true;
            }
        }

        /// <summary> 应用PropModifier中设置的"Type"和"Data" </summary>
        public void Modify()
        {
            if (mModifier == null)
            {
                return;
            }
            object value;
            if (mModifier.TryGet("Type", out value))
            {
                Type = value as string;
            }
            if (mModifier.TryGet("Data", out value))
            {
                Data = value;
            }
            mModifier.Clear();
            Canceled = false;
        }

        public string GetParams<T1>(out T1 p1)
        {
            object[] list = GetParamList(typeof(T1), 1);
            return ParamsHelper.GetParams(list, out p1);
        }

        public string GetParams<T1, T2>(out T1 p1, out T2 p2)
        {
            object[] list = GetParamList(typeof(T1), 2);
            return ParamsHelper.GetParams(list, out p1, out p2);
        }

        public string GetParams<T1, T2, T3>(out T1 p1, out T2 p2, out T3 p3)
        {
            object[] list = GetParamList(typeof(T1), 3);
            string err = ParamsHelper.GetParam(list, 0, out p1);
            string err2 = ParamsHelper.GetParam(list, 1, out p2);
            string err3 = ParamsHelper.GetParam(list, 2, out p3);
            return ParamsHelper.SetError(err ?? err2 ?? err3);
        }

        public string GetParams<T1, T2, T3, T4>(out T1 p1, out T2 p2, out T3 p3, out T4 p4)
        {
            object[] list = GetParamList(typeof(T1), 4);
            string err = ParamsHelper.GetParam(list, 0, out p1);
            string err2 = ParamsHelper.GetParam(list, 1, out p2);
            string err3 = ParamsHelper.GetParam(list, 2, out p3);
            string err4 = ParamsHelper.GetParam(list, 3, out p4);
            return ParamsHelper.SetError(err ?? err2 ?? err3 ?? err4);
        }

        // Data是DispatchEvent的参数数组; 一个object再经DispatchEvent转发时会被包成object[]{ object[] },
        // 通知的数据则可能是单个值. 统一成参数数组.
        private object[] GetParamList(System.Type firstType, int count)
        {
            object[] list = Data as object[];
            if (list == null)
            {
                return Data == null ? null : new object[] { Data };
            }
            if (list.Length == 1)
            {
                object[] inner = list[0] as object[];
                if (inner != null && (count > 1 || !firstType.IsInstanceOfType(inner)))
                {
                    return inner;
                }
            }
            return list;
        }
    }
}
