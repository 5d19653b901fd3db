/*
 * Tests by reflection every concrete ITransEntity type in the library's assembly. Each one is
 * filled with distinct values, written with ToMsgString, read back with FromMsgString and compared
 * property by property. Other cases cover an entity with nothing set, a message that carries a
 * DOCTYPE, and how paymoney is written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using IxroTra.Entity;
using Xunit;

namespace IxroTra.Tests
{
    public class EntityTests
    {
        public static IEnumerable<object[]> EntityTypes()
        {
            // Types are passed by their simple name because MemberData rows must be serializable.
            // Create finds each type again with Single, so two types with the same name would
            // throw InvalidOperationException.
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
                // A string gets its name plus " & <seed>" to force XML escaping. A decimal gets
                // seed plus name length plus 0.25: with seed 1, paymoney gives 1 + 8 + 0.25 =
                // 9.25. An int or int? gets the whole number, and every other type, bool among
                // them, keeps its default.
                int n = seed + p.Name.Length;
                if (p.PropertyType == typeof(string)) p.SetValue(o, p.Name + " & <" + seed + ">");
                else if (p.PropertyType == typeof(decimal)) p.SetValue(o, n + 0.25m);
                else if (p.PropertyType == typeof(int) || p.PropertyType == typeof(int?)) p.SetValue(o, n);
                else if (typeof(IList).IsAssignableFrom(p.PropertyType))
                {
                    // A list type needs a parameterless constructor and one generic argument. Its
                    // two items are filled recursively with seeds one and two higher, so they
                    // differ from each other and from their parent.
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
            // Bool properties are skipped because Filled never sets them. Lists are compared by
            // count and then item by item. Everything else is compared with Equals, where decimals
            // compare by value, so 9.25 equals 9.250.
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

        static ITransEntity Create(string name)
        {
            return (ITransEntity)Activator.CreateInstance(typeof(ITransEntity).Assembly.GetTypes().Single(t => t.Name == name));
        }

        // Fields with markup, amounts under a culture with a decimal comma, and the message also read
        // back with no whitespace between its elements.
        [Theory]
        [MemberData(nameof(EntityTypes))]
        public void EveryFieldComesBackFromTheMessage(string name)
        {
            var type = Create(name).GetType();
            var entity = (ITransEntity)Filled(type, 1);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 9.25 as "9,25", so the round trip passing shows that amounts are
            // written and read independently of the thread culture. The finally block restores the
            // culture for later tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                string msg = entity.ToMsgString();
                AssertSame(entity, entity.FromMsgString(msg));
                // Removing whitespace between tags checks that a compact message is read the same
                // way.
                AssertSame(entity, entity.FromMsgString(Regex.Replace(msg, @">\s+<", "><")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            string text = entity.ToString();
            // ToString must show the first string property and none of the values held by pwd,
            // track2, track3 or idnum. A type without any string property would make First throw.
            Assert.Contains((string)type.GetProperties().First(p => p.PropertyType == typeof(string)).GetValue(entity), text);
            foreach (var secret in type.GetProperties().Where(p => new[] { "pwd", "track2", "track3", "idnum" }.Contains(p.Name)))
                Assert.DoesNotContain((string)secret.GetValue(entity), text);
        }

        [Theory]
        [MemberData(nameof(EntityTypes))]
        public void EntityWithNothingSetIsWrittenAndReadBack(string name)
        {
            var entity = Create(name);
            Assert.NotNull(entity.ToString());
            // A blank entity must survive being written, read and written again without a null
            // result.
            Assert.NotNull(entity.FromMsgString(entity.ToMsgString()).ToMsgString());
        }

        [Theory]
        [MemberData(nameof(EntityTypes))]
        public void MessageWithADocumentTypeIsRefused(string name)
        {
            // The internal entity &e; must raise XmlException instead of being expanded, so each
            // reader has to refuse DTDs.
            Assert.Throws<XmlException>(() => Create(name).FromMsgString(
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<!DOCTYPE m [<!ENTITY e \"v\">]>\r\n<m>\r\n<memo>&e;</memo>\r\n</m>"));
        }

        [Theory]
        [InlineData(typeof(SinglePayEntity))]
        [InlineData(typeof(PosConsumeEntity))]
        public void ZeroAmountIsLeftOutAndOthersHaveTwoDecimals(Type type)
        {
            // paymoney left at zero must not be written at all, and 12.5 must be written with two
            // decimals as 12.50.
            var entity = (ITransEntity)Activator.CreateInstance(type);
            Assert.DoesNotContain("<paymoney>", entity.ToMsgString());
            type.GetProperty("paymoney").SetValue(entity, 12.5m);
            Assert.Contains("<paymoney>12.50</paymoney>", entity.ToMsgString());
        }
    }
}
