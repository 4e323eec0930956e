// Stand-in for the game server: the message codec, built on the client's own protocol classes and ByteArray.
// S2C classes only have UnPackMsg and C2S classes only PackMsg, so the server writes an S2C by running its UnPackMsg
// against a "mirror" reader that writes each field instead of reading it, and reads a C2S by learning from its PackMsg
// (with a recording writer) which field each Write call carries, then reading the body in that order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Core.IO;
using Core.Net;

namespace GameServer
{
    public static class Codec
    {
        /// <summary>Message id → C2S type and S2C type, found in the client's assembly.</summary>
        public static readonly Dictionary<uint, Type> C2S = new Dictionary<uint, Type>();
        public static readonly Dictionary<uint, Type> S2C = new Dictionary<uint, Type>();

        private static readonly Dictionary<Type, List<Step>> mLayouts = new Dictionary<Type, List<Step>>();

        static Codec()
        {
            foreach (Type t in typeof(MessageBase).Assembly.GetTypes())
            {
                if (t.IsAbstract || !typeof(MessageBase).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null) continue;
                bool c2s = t.Name.StartsWith("C2S"), s2c = t.Name.StartsWith("S2C");
                if (!c2s && !s2c) continue;
                uint id = ((MessageBase)Activator.CreateInstance(t)).GetMsgId();
                (c2s ? C2S : S2C)[id] = t;
            }
        }

        /// <summary>Serializes a message (S2C or record) through its UnPackMsg.</summary>
        public static byte[] Encode(MessageBase msg)
        {
            ByteArray output = new ByteArray();
            msg.UnPackMsg(new MirrorReader(output));
            return output.ToArray();
        }

        /// <summary>Reads a C2S body into a new instance of its class.</summary>
        public static MessageBase Decode(uint msgId, byte[] body, int offset, int count)
        {
            Type type;
            if (!C2S.TryGetValue(msgId, out type)) return null;
            return Decode(type, new ByteArray(body, offset, count));
        }

        public static MessageBase Decode(Type type, ByteArray input)
        {
            MessageBase msg = (MessageBase)Activator.CreateInstance(type);
            foreach (Step step in Layout(type))
            {
                object value = step.Read(input);
                if (step.Field != null) step.Field.SetValue(msg, value);
            }
            return msg;
        }

        // ---------------------------------------------------------------- writing an S2C

        /// <summary>An IByteArrayReader whose Read* calls write the ref'd field's current value to the output.</summary>
        private sealed class MirrorReader : IByteArrayReader
        {
            private readonly ByteArray mOut;

            public MirrorReader(ByteArray output)
            {
                mOut = output;
            }

            public void ReadByte(ref byte value) { mOut.WriteByte(value); }
            public void ReadI16(ref short value) { mOut.WriteI16(value); }
            public void ReadU16(ref ushort value) { mOut.WriteU16(value); }
            public void ReadI32(ref int value) { mOut.WriteI32(value); }
            public void ReadU32(ref uint value) { mOut.WriteU32(value); }
            public void ReadFloat(ref float value) { mOut.WriteFloat(value); }
            public void ReadStr(ref string value, int maxLen = -1) { mOut.WriteStr(value); }

            public void ReadArray<T>(out List<T> list)
            {
                Unsafe.SkipInit(out list); // keep (and read) the field's current value
                if (list == null)
                {
                    mOut.WriteI32(-1);
                    return;
                }
                if (!typeof(MessageBase).IsAssignableFrom(typeof(T)))
                {
                    mOut.WriteArray(list); // primitives: ByteArray's own element encoding
                    return;
                }
                mOut.WriteI32(list.Count);
                foreach (T item in list)
                {
                    MessageBase record = (MessageBase)(object)item ?? (MessageBase)Activator.CreateInstance(typeof(T));
                    record.UnPackMsg(this);
                }
            }
        }

        // ---------------------------------------------------------------- reading a C2S

        private enum Kind { Byte, I16, U16, I32, U32, Float, Str, Array }

        private sealed class Step
        {
            public Kind Kind;
            public FieldInfo Field; // null: a value PackMsg writes that is no field (read and dropped)
            public MethodInfo ReadArray; // ByteArray.ReadArray<T> for the element type

            public object Read(ByteArray input)
            {
                switch (Kind)
                {
                    case Kind.Byte: { byte v = 0; input.ReadByte(ref v); return v; }
                    case Kind.I16: { short v = 0; input.ReadI16(ref v); return v; }
                    case Kind.U16: { ushort v = 0; input.ReadU16(ref v); return v; }
                    case Kind.I32: { int v = 0; input.ReadI32(ref v); return v; }
                    case Kind.U32: { uint v = 0; input.ReadU32(ref v); return v; }
                    case Kind.Float: { float v = 0; input.ReadFloat(ref v); return v; }
                    case Kind.Str: { string v = null; input.ReadStr(ref v); return v; }
                    default:
                        object[] args = { null };
                        ReadArray.Invoke(input, BindingFlags.DoNotWrapExceptions, null, args, null);
                        return args[0];
                }
            }
        }

        private static List<Step> Layout(Type type)
        {
            lock (mLayouts)
            {
                List<Step> steps;
                if (!mLayouts.TryGetValue(type, out steps))
                {
                    steps = Learn(type);
                    mLayouts[type] = steps;
                }
                return steps;
            }
        }

        private static FieldInfo[] DataFields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.DeclaringType != typeof(MessageBase) && !f.IsInitOnly).ToArray();
        }

        /// <summary>Fills a fresh instance with distinct sentinels and records which field each Write call carries.</summary>
        private static List<Step> Learn(Type type)
        {
            MessageBase msg = (MessageBase)Activator.CreateInstance(type);
            FieldInfo[] fields = DataFields(type);
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].SetValue(msg, Sentinel(fields[i].FieldType, i));
            }
            RecordingWriter recorder = new RecordingWriter(msg, fields);
            msg.PackMsg(recorder);
            return recorder.Steps;
        }

        private static object Sentinel(Type t, int i)
        {
            if (t == typeof(int)) return 1000001 + i;
            if (t == typeof(uint)) return 2000001u + (uint)i;
            if (t == typeof(short)) return (short)(10001 + i);
            if (t == typeof(ushort)) return (ushort)(20001 + i);
            if (t == typeof(byte)) return (byte)(101 + i);
            if (t == typeof(float)) return 3000001f + i;
            if (t == typeof(string)) return "\u0001field" + i;
            return Activator.CreateInstance(t); // lists (and records): a distinct instance
        }

        private sealed class RecordingWriter : IByteArrayWriter
        {
            public readonly List<Step> Steps = new List<Step>();
            private readonly MessageBase mMsg;
            private readonly FieldInfo[] mFields;

            public RecordingWriter(MessageBase msg, FieldInfo[] fields)
            {
                mMsg = msg;
                mFields = fields;
            }

            private void Add(Kind kind, object value, Type fieldType)
            {
                FieldInfo field = mFields.FirstOrDefault(f => f.FieldType == fieldType &&
                    (fieldType.IsValueType ? Equals(f.GetValue(mMsg), value) : ReferenceEquals(f.GetValue(mMsg), value)));
                Steps.Add(new Step { Kind = kind, Field = field });
            }

            public void WriteByte(byte value) { Add(Kind.Byte, value, typeof(byte)); }
            public void WriteI16(short value) { Add(Kind.I16, value, typeof(short)); }
            public void WriteU16(ushort value) { Add(Kind.U16, value, typeof(ushort)); }
            public void WriteI32(int value) { Add(Kind.I32, value, typeof(int)); }
            public void WriteU32(uint value) { Add(Kind.U32, value, typeof(uint)); }
            public void WriteFloat(float value) { Add(Kind.Float, value, typeof(float)); }
            public void WriteStr(string value, int maxLen = -1) { Add(Kind.Str, value, typeof(string)); }

            public void WriteArray<T>(List<T> list)
            {
                Add(Kind.Array, list, typeof(List<T>));
                Steps[Steps.Count - 1].ReadArray = typeof(ByteArray).GetMethod("ReadArray").MakeGenericMethod(typeof(T));
            }
        }

        // ---------------------------------------------------------------- self-check

        /// <summary>
        /// Round trips every message class: C2S through the client's PackMsg and this Decode, S2C through Encode and the
        /// client's UnPackMsg. Returns the names of the classes that don't come back equal.
        /// </summary>
        public static List<string> SelfCheck()
        {
            List<string> bad = new List<string>();
            foreach (Type t in C2S.Values)
            {
                try
                {
                    MessageBase sent = (MessageBase)Fill(t, 1);
                    ByteArray wire = new ByteArray();
                    sent.PackMsg(wire);
                    MessageBase got = Decode(t, wire);
                    bool allFields = Layout(t).All(step => step.Field != null);
                    if (!allFields || wire.Available != 0 || !Same(sent, got, PackedFields(t))) bad.Add(t.Name);
                }
                catch (Exception e)
                {
                    bad.Add(t.Name + " (" + e.Message + ")");
                }
            }
            foreach (Type t in S2C.Values)
            {
                try
                {
                    MessageBase sent = (MessageBase)Fill(t, 1);
                    ByteArray wire = new ByteArray(Encode(sent));
                    MessageBase got = (MessageBase)Fill(t, 2);
                    FieldInfo[] fields = DataFields(t);
                    object[] before = fields.Select(f => f.GetValue(got)).ToArray();
                    got.UnPackMsg(wire);
                    HashSet<FieldInfo> read = new HashSet<FieldInfo>(fields.Where((f, i) => !Equals(before[i], f.GetValue(got))));
                    if (wire.Available != 0 || !Same(sent, got, read)) bad.Add(t.Name);
                }
                catch (Exception e)
                {
                    bad.Add(t.Name + " (" + e.Message + ")");
                }
            }
            return bad;
        }

        private static HashSet<FieldInfo> PackedFields(Type t)
        {
            return new HashSet<FieldInfo>(Layout(t).Where(s => s.Field != null).Select(s => s.Field));
        }

        private static object Fill(Type t, int seed)
        {
            if (t == typeof(int)) return seed * 7 + 1;
            if (t == typeof(uint)) return (uint)(seed * 11 + 2);
            if (t == typeof(short)) return (short)(seed * 3 + 3);
            if (t == typeof(ushort)) return (ushort)(seed * 5 + 4);
            if (t == typeof(byte)) return (byte)(seed + 5);
            if (t == typeof(float)) return seed + 0.5f;
            if (t == typeof(string)) return "s" + seed + "字";
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                list.Add(Fill(t.GetGenericArguments()[0], seed + 1));
                list.Add(Fill(t.GetGenericArguments()[0], seed + 2));
                return list;
            }
            object o = Activator.CreateInstance(t);
            FieldInfo[] fields = DataFields(t);
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].SetValue(o, Fill(fields[i].FieldType, seed * 13 + i));
            }
            return o;
        }

        /// <summary>Field by field comparison; only the fields in <paramref name="only"/> when given.</summary>
        private static bool Same(object a, object b, HashSet<FieldInfo> only)
        {
            if (a == null || b == null) return a == b;
            Type t = a.GetType();
            if (a is IList la)
            {
                IList lb = (IList)b;
                if (la.Count != lb.Count) return false;
                for (int i = 0; i < la.Count; i++)
                {
                    if (!Same(la[i], lb[i], null)) return false;
                }
                return true;
            }
            if (!(a is MessageBase)) return Equals(a, b);
            foreach (FieldInfo f in DataFields(t))
            {
                if (only != null && !only.Contains(f)) continue;
                if (!Same(f.GetValue(a), f.GetValue(b), null)) return false;
            }
            return true;
        }
    }
}
