// Working replacement of Zenject (written from the calls in src/): what a type needs injected (constructor, members, methods).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
    internal sealed class InjectTypeInfo
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
            | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, InjectTypeInfo> Infos = new Dictionary<Type, InjectTypeInfo>();

        internal sealed class Member
        {
            public FieldInfo Field;
            public PropertyInfo Property;
            public Type Type;
            public object Id;
            public bool Optional;
        }

        public ConstructorInfo Constructor;
        public readonly List<Member> Members = new List<Member>();
        public readonly List<MethodInfo> Methods = new List<MethodInfo>();

        public static InjectTypeInfo Get(Type type)
        {
            if (!Infos.TryGetValue(type, out InjectTypeInfo info))
            {
                info = Build(type);
                Infos.Add(type, info);
            }
            return info;
        }

        // Reads [Inject]/[InjectOptional] from a field, property or parameter; false if it has neither.
        public static bool ReadAttributes(ICustomAttributeProvider target, out object id, out bool optional)
        {
            id = null;
            optional = false;
            bool found = false;
            foreach (object attribute in target.GetCustomAttributes(true))
            {
                if (attribute is InjectAttribute inject)
                {
                    id = inject.Id;
                    optional |= inject.Optional;
                    found = true;
                }
                else if (attribute is InjectOptionalAttribute)
                {
                    optional = true;
                    found = true;
                }
            }
            return found;
        }

        private static InjectTypeInfo Build(Type type)
        {
            InjectTypeInfo info = new InjectTypeInfo();
            ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // When more than one constructor carries [Inject], this stub silently takes the first
            // one reflection returns, unlike Zenject, which throws for several [Inject]
            // constructors.
            info.Constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute), true))
                ?? constructors.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length).FirstOrDefault()
                ?? constructors.OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();

            // Base classes first, as Zenject does.
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo field in t.GetFields(Declared))
                {
                    if (ReadAttributes(field, out object id, out bool optional))
                    {
                        info.Members.Add(new Member { Field = field, Type = field.FieldType, Id = id, Optional = optional });
                    }
                }
                foreach (PropertyInfo property in t.GetProperties(Declared))
                {
                    if (ReadAttributes(property, out object id, out bool optional))
                    {
                        info.Members.Add(new Member { Property = property, Type = property.PropertyType, Id = id, Optional = optional });
                    }
                }
            }
            foreach (Type t in chain)
            {
                foreach (MethodInfo method in t.GetMethods(Declared))
                {
                    if (method.IsDefined(typeof(InjectAttribute), false))
                    {
                        info.Methods.Add(method);
                    }
                }
            }
            return info;
        }
    }
}
