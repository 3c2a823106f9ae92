/*
 * Declares the attribute that Unity's IL2CPP converter recognises by its full name to set a code
 * generation option on a class, method or property. It may be applied several times to one target
 * and is not inherited by subclasses.
 */
#region

using System;

#endregion

namespace Unity.IL2CPP.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class Il2CppSetOptionAttribute : Attribute
    {
        public Option Option { get; private set; }
        public object Value { get; private set; }

        public Il2CppSetOptionAttribute(Option option, object value)
        {
            Option = option;
            Value = value;
        }
    }
}
