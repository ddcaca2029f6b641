using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Entity.Tests
{
    public class EnumAliasTests
    {
        /// <summary>
        /// Enum names that callers spell otherwise stand as aliases (same value). ToString picks any
        /// of the names of a value, and toStringDescription reads the Description of the name it
        /// gets, so every alias must carry its value's Description, or stored codes come out empty.
        /// </summary>
        [Fact]
        public void AliasesCarryTheDescriptionOfTheirValue()
        {
            var faults = new List<string>();
            foreach (Assembly assembly in new[] { typeof(Movimento).Assembly, typeof(Util.Tool).Assembly })
                foreach (Type type in loadableTypes(assembly).Where(t => t.IsEnum))
                {
                    FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static);
                    if (!fields.Any(f => f.IsDefined(typeof(DescriptionAttribute), false)))
                        continue;

                    // TIPO_EVENTO declares two events with the value 29 itself, as its comment says.
                    foreach (var group in fields.Where(f => !(type == typeof(TIPO_EVENTO) && f.Name == nameof(TIPO_EVENTO.UPDATE_REQUESTED)))
                                                .GroupBy(f => Convert.ToInt64(f.GetRawConstantValue())).Where(g => g.Count() > 1))
                        if (group.Select(description).Distinct().Count() > 1)
                            faults.Add(type.FullName + ": " + string.Join(", ", group.Select(f => f.Name + "=\"" + description(f) + "\"")));
                }

            Assert.True(faults.Count == 0, string.Join(Environment.NewLine, faults));
        }

        private static string description(FieldInfo field)
        {
            return field.GetCustomAttribute<DescriptionAttribute>(false)?.Description;
        }

        private static IEnumerable<Type> loadableTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}
