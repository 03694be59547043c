/*
 * Makes a shallow copy of any object through an extension method. Types implementing ICloneable
 * copy themselves; others are rebuilt field by field through reflection, without running a
 * constructor, and referenced objects are shared between the original and the copy.
 */
using System;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Reflection;

namespace Launcher
{
    static class Clonable
    {
        public static T Clone<T>(this T instance)
        {
            // A null instance throws NullReferenceException here, before either branch runs.
            Type type = instance.GetType();
            if (instance is ICloneable)
            {
                return (T)((ICloneable)instance).Clone();
            }

            List<MemberInfo> keyMembers = new List<MemberInfo>();

            // Only a [Serializable] attribute declared on the type itself counts. Without it,
            // every declared field of each class up to object is copied, so [NonSerialized] marks
            // are honoured only in the else branch.
            if (type.GetCustomAttributes(typeof(SerializableAttribute), false).Length == 0)
            {
                //Trata da forma padrão
                for (Type parentType = type; parentType != typeof(object); parentType = parentType.BaseType)
                {
                    keyMembers.AddRange(parentType.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly));
                }
            }
            else
            {
                //Trata pelas regras de serialização do tipo
                keyMembers.AddRange(FormatterServices.GetSerializableMembers(instance.GetType()));
            }

            // GetUninitializedObject skips all constructors and field initialisers, so the copy
            // holds only the values populated below.
            object result = FormatterServices.GetUninitializedObject(instance.GetType());
            object[] datas = FormatterServices.GetObjectData(instance, keyMembers.ToArray());

            FormatterServices.PopulateObjectMembers(result, keyMembers.ToArray(), datas);

            return (T)result;
        }
    }
}
