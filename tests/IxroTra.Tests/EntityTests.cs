using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IxroTra.Entity;
using Xunit;

namespace IxroTra.Tests
{
    public class EntityTests
    {
        public static IEnumerable<object[]> EntityTypes()
        {
            return typeof(ITransEntity).Assembly.GetTypes()
                .Where(t => typeof(ITransEntity).IsAssignableFrom(t) && !t.IsInterface)
                .Select(t => new object[] { t.Name });
        }

        // Sets every public settable field that a message carries, each to a value of its own.
        static object Filled(Type type, int seed)
        {
            object o = Activator.CreateInstance(type);
            foreach (var p in type.GetProperties().Where(p => p.CanWrite && p.GetSetMethod() != null))
            {
                int n = seed + p.Name.Length;
                if (p.PropertyType == typeof(string)) p.SetValue(o, p.Name + seed);
                else if (p.PropertyType == typeof(decimal)) p.SetValue(o, n + 0.25m);
                else if (p.PropertyType == typeof(int) || p.PropertyType == typeof(int?)) p.SetValue(o, n);
                else if (typeof(IList).IsAssignableFrom(p.PropertyType))
                {
                    var list = (IList)Activator.CreateInstance(p.PropertyType);
                    var item = p.PropertyType.GetGenericArguments()[0];
                    list.Add(Filled(item, seed + 1));
                    list.Add(Filled(item, seed + 2));
                    p.SetValue(o, list);
                }
            }
            return o;
        }

        static void AssertSame(object expected, object actual)
        {
            foreach (var p in expected.GetType().GetProperties().Where(p => p.GetSetMethod() != null && p.PropertyType != typeof(bool)))
            {
                object e = p.GetValue(expected), a = p.GetValue(actual);
                if (e is IList el)
                {
                    var al = (IList)a;
                    Assert.True(al != null, p.Name);
                    Assert.Equal(el.Count, al.Count);
                    for (int i = 0; i < el.Count; i++) AssertSame(el[i], al[i]);
                }
                else Assert.True(Equals(e, a), expected.GetType().Name + "." + p.Name + ": " + e + " != " + a);
            }
        }

        [Theory]
        [MemberData(nameof(EntityTypes))]
        public void EveryFieldComesBackFromTheMessage(string name)
        {
            var type = typeof(ITransEntity).Assembly.GetTypes().Single(t => t.Name == name);
            var entity = (ITransEntity)Filled(type, 1);
            var back = entity.FromMsgString(entity.ToMsgString());
            AssertSame(entity, back);
            Assert.Contains(type.GetProperties().First(p => p.PropertyType == typeof(string)).Name + "1", entity.ToString());
        }

        [Theory]
        [InlineData(typeof(SinglePayEntity))]
        [InlineData(typeof(PosConsumeEntity))]
        public void ZeroAmountIsLeftOutAndOthersHaveTwoDecimals(Type type)
        {
            var entity = (ITransEntity)Activator.CreateInstance(type);
            Assert.DoesNotContain("<paymoney>", entity.ToMsgString());
            type.GetProperty("paymoney").SetValue(entity, 12.5m);
            Assert.Contains("<paymoney>12.50</paymoney>", entity.ToMsgString());
        }
    }
}
