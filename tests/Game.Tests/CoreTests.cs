using System.Collections.Generic;
using Core.Module;
using Core.Utils;
using Xunit;

namespace Game.Tests
{
    public class DispatcherTests
    {
        [Fact]
        public void ListenersRunByLevelHighFirstThenInAddOrder()
        {
            var d = new BaseDispatcher("test", null);
            var order = new List<string>();
            d.AddEventListener("E", vo => order.Add("a0"));
            d.AddEventListener("E", vo => order.Add("b5"), 5);
            d.AddEventListener("E", vo => order.Add("c0"));
            d.AddEventListener("E", vo => order.Add("d9"), 9);

            d.DispatchEvent("E", 1);

            Assert.Equal(new[] { "d9", "b5", "a0", "c0" }, order);
        }

        [Fact]
        public void AutoRemoveRunsOnceAndCancelStopsTheRest()
        {
            var d = new BaseDispatcher("test", null);
            int once = 0, after = 0;
            d.AddEventListener("E", vo => once++, 0, true);
            d.DispatchEvent("E");
            d.DispatchEvent("E");
            Assert.Equal(1, once);

            bool cancel = true;
            d.AddEventListener("C", vo => { if (cancel) vo.Cancel(); }, 1, false, true);
            d.AddEventListener("C", vo => after++);
            d.DispatchEvent("C");
            Assert.Equal(0, after);

            cancel = false;
            d.DispatchEvent("C");
            Assert.Equal(1, after);

            // Cancel() has no effect for a listener that is not cancelable
            var d2 = new BaseDispatcher("test2", null);
            d2.AddEventListener("C", vo => vo.Cancel(), 1);
            d2.AddEventListener("C", vo => after++);
            d2.DispatchEvent("C");
            Assert.Equal(2, after);
        }

        [Fact]
        public void RemoveSingleAndByGroupAndDispose()
        {
            var d = new BaseDispatcher("test", null);
            int a = 0, b = 0, c = 0;
            System.Action<CallbackVo> la = vo => a++;
            d.AddEventListener("E", la, 0, false, false, "g1");
            d.AddEventListener("E", vo => b++, 0, false, false, "g1");
            d.AddEventListener("F", vo => b++, 0, false, false, "g1");
            d.AddEventListener("E", vo => c++, 0, false, false, "g2");

            Assert.True(d.RemoveEventListener("E", la));
            Assert.False(d.RemoveEventListener("E", la));
            d.RemoveEventListenerByGroup("g1");
            d.DispatchEvent("E");
            d.DispatchEvent("F");
            Assert.Equal(new[] { 0, 0, 1 }, new[] { a, b, c });

            d.Dispose();
            Assert.True(d.Disposed);
            d.DispatchEvent("E");
            Assert.Equal(1, c);
        }
    }

    public class ParamsTests
    {
        private static CallbackVo Dispatched(params object[] args)
        {
            CallbackVo got = null;
            var d = new BaseDispatcher("test", null);
            d.AddEventListener("E", vo => got = vo);
            d.DispatchEvent("E", args);
            return got;
        }

        [Fact]
        public void CallbackVoGetParams()
        {
            var vo = Dispatched(3, "x", true, 2.5f);
            Assert.Equal(string.Empty, vo.GetParams(out int i, out string s, out bool b, out float f));
            Assert.Equal((3, "x", true, 2.5f), (i, s, b, f));

            // a wrong type and a short list give an error text
            Assert.NotEmpty(vo.GetParams(out string notString));
            Assert.NotEmpty(Dispatched(1).GetParams(out int x, out int missing));
            Assert.Equal(0, missing);

            // an object[] passed on as one argument (module → panel) is unwrapped
            var nested = Dispatched((object)new object[] { 7, "n" });
            Assert.Equal(string.Empty, nested.GetParams(out int n1, out string n2));
            Assert.Equal((7, "n"), (n1, n2));

            // numbers convert to enums and other number types
            var num = Dispatched(2, 5);
            Assert.Equal(string.Empty, num.GetParams(out System.DayOfWeek day, out uint u));
            Assert.Equal((System.DayOfWeek.Tuesday, 5u), (day, u));
        }

        [Fact]
        public void ParamsHelperGetAndTryGet()
        {
            object[] list = { 5, "t", new List<int> { 1 } };
            Assert.Equal(string.Empty, ParamsHelper.GetParams(list, out int i, out string s));
            Assert.Equal((5, "t"), (i, s));
            Assert.NotEmpty(ParamsHelper.GetParams(list, out string wrong));
            Assert.NotEmpty(ParamsHelper.GetParams(new object[0], out int none));
            Assert.NotEmpty(ParamsHelper.LastGetParamError);

            string err = string.Empty;
            Assert.Equal(-1, list.TryGetParam(2, ref err, -1));
            Assert.NotEmpty(err);
            err = string.Empty;
            Assert.Equal("def", list.TryGetParam(9, ref err, "def"));
            Assert.NotEmpty(err);
            err = string.Empty;
            Assert.Equal("t", list.TryGetParam(1, ref err, "def"));
            Assert.Empty(err);
            Assert.Equal("def", ParamsHelper.TryGetParam((object[])null, 0, ref err, "def"));

            Assert.Equal(5, ParamsHelper.TryGetParam((System.Collections.IList)list, 0, 0));
            Assert.Empty(ParamsHelper.LastGetParamError);
            Assert.Null(ParamsHelper.TryGetParam((System.Collections.IList)list, 0, (string)null));
            Assert.NotEmpty(ParamsHelper.LastGetParamError);
        }

        [Fact]
        public void StrByteLenCountsChineseAsTwo()
        {
            Assert.Equal(5, StrHelper.GetStrByteLen("abc12"));
            Assert.Equal(4, StrHelper.GetStrByteLen("名字"));
            Assert.Equal(6, StrHelper.GetStrByteLen("ab名字"));
            Assert.Equal(0, StrHelper.GetStrByteLen(null));
            // the name limit is 14: seven Chinese characters fit, eight don't
            Assert.True(StrHelper.GetStrByteLen("一二三四五六七") <= 14);
            Assert.True(StrHelper.GetStrByteLen("一二三四五六七八") > 14);
        }
    }
}
