/*
 * Stand-in for DevExpress.Mvvm.POCO: ViewModelSource makes, at run time, a subclass of a view model
 * whose public virtual auto-properties raise PropertyChanged when set to a different value, and
 * creates instances of it. The subclass keeps the base class's public and protected constructors.
 * It raises through the base class's own RaisePropertyChanged(string) when the base has one that
 * a subclass may call; a base without INotifyPropertyChanged gets it from the subclass. A class
 * that cannot be subclassed (sealed or not public), or that notifies but offers no such method to
 * call, is used as it is.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace DevExpress.Mvvm.POCO
{
    public static class ViewModelSource
    {
        private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly ConcurrentDictionary<Type, Type> pocoTypes = new ConcurrentDictionary<Type, Type>();

        private static readonly ModuleBuilder module = AssemblyBuilder
            .DefineDynamicAssembly(new AssemblyName("DevExpress.Mvvm.POCO.Generated"), AssemblyBuilderAccess.Run)
            .DefineDynamicModule("DevExpress.Mvvm.POCO.Generated");

        /// <summary>Creates the notifying subclass of T, passing args to the matching constructor.</summary>
        public static T Create<T>(params object[] args) where T : class
        {
            // Only property notification is generated: unlike DevExpress's ViewModelSource, this
            // stub turns no public methods into commands and calls no On<Property>Changed or
            // On<Property>Changing methods.
            return (T)Activator.CreateInstance(GetPOCOType(typeof(T)), args);
        }

        /// <summary>The notifying subclass of type, made once and then reused.</summary>
        public static Type GetPOCOType(Type type)
        {
            return pocoTypes.GetOrAdd(type, BuildType);
        }

        private static Type BuildType(Type baseType)
        {
            if (baseType.IsSealed || !baseType.IsVisible || baseType.IsAbstract || baseType.IsGenericTypeDefinition)
            {
                return baseType;
            }

            MethodInfo raise = baseType.GetMethod("RaisePropertyChanged", InstanceMembers, null, new[] { typeof(string) }, null);
            if (raise != null && !(raise.IsPublic || raise.IsFamily || raise.IsFamilyOrAssembly))
            {
                raise = null;
            }
            if (raise == null && typeof(INotifyPropertyChanged).IsAssignableFrom(baseType))
            {
                return baseType;
            }

            // The generated type implements neither ISupportServices nor ISupportParentViewModel,
            // which DevExpress's POCO types implement, so services and a parent view model cannot
            // be reached through it.
            TypeBuilder builder = module.DefineType(baseType.FullName + "_POCO", TypeAttributes.Public | TypeAttributes.Class, baseType);
            if (raise == null)
            {
                raise = DefineNotification(builder);
            }

            foreach (ConstructorInfo constructor in baseType.GetConstructors(InstanceMembers))
            {
                if (constructor.IsPublic || constructor.IsFamily || constructor.IsFamilyOrAssembly)
                {
                    DefineConstructor(builder, constructor);
                }
            }

            foreach (PropertyInfo property in baseType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                MethodInfo getter = property.GetGetMethod(true);
                MethodInfo setter = property.GetSetMethod(true);
                bool isAuto = getter != null && getter.IsDefined(typeof(CompilerGeneratedAttribute), false)
                    && (getter.IsPublic || getter.IsFamily || getter.IsFamilyOrAssembly);
                bool canOverride = setter != null && setter.IsVirtual && !setter.IsFinal && (setter.IsPublic || setter.IsFamily || setter.IsFamilyOrAssembly);
                // Every public virtual auto-property that passes these checks is made notifying,
                // since this stub ignores the BindableProperty attribute that DevExpress uses to
                // exclude a property or name its change methods.
                if (isAuto && canOverride && property.PropertyType.IsVisible && property.GetIndexParameters().Length == 0)
                {
                    DefineSetter(builder, property, getter, setter, raise);
                }
            }

            return builder.CreateType();
        }

        /// <summary>Adds the PropertyChanged event and a RaisePropertyChanged(string) that fires it.</summary>
        private static MethodInfo DefineNotification(TypeBuilder builder)
        {
            builder.AddInterfaceImplementation(typeof(INotifyPropertyChanged));
            Type handlerType = typeof(PropertyChangedEventHandler);
            FieldBuilder field = builder.DefineField("propertyChanged", handlerType, FieldAttributes.Private);
            EventBuilder changed = builder.DefineEvent(nameof(INotifyPropertyChanged.PropertyChanged), EventAttributes.None, handlerType);
            const MethodAttributes accessorAttributes = MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final
                | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.NewSlot;

            foreach (bool add in new[] { true, false })
            {
                MethodBuilder accessor = builder.DefineMethod(add ? "add_PropertyChanged" : "remove_PropertyChanged",
                    accessorAttributes, typeof(void), new[] { handlerType });
                MethodInfo combine = typeof(Delegate).GetMethod(add ? nameof(Delegate.Combine) : nameof(Delegate.Remove),
                    new[] { typeof(Delegate), typeof(Delegate) });
                ILGenerator il = accessor.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldfld, field);
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Call, combine);
                il.Emit(OpCodes.Castclass, handlerType);
                il.Emit(OpCodes.Stfld, field);
                il.Emit(OpCodes.Ret);
                if (add)
                {
                    changed.SetAddOnMethod(accessor);
                }
                else
                {
                    changed.SetRemoveOnMethod(accessor);
                }
            }

            MethodBuilder raise = builder.DefineMethod("RaisePropertyChanged", MethodAttributes.Public | MethodAttributes.HideBySig,
                typeof(void), new[] { typeof(string) });
            ILGenerator raiseIl = raise.GetILGenerator();
            Label end = raiseIl.DefineLabel();
            raiseIl.Emit(OpCodes.Ldarg_0);
            raiseIl.Emit(OpCodes.Ldfld, field);
            raiseIl.Emit(OpCodes.Brfalse_S, end);
            raiseIl.Emit(OpCodes.Ldarg_0);
            raiseIl.Emit(OpCodes.Ldfld, field);
            raiseIl.Emit(OpCodes.Ldarg_0);
            raiseIl.Emit(OpCodes.Ldarg_1);
            raiseIl.Emit(OpCodes.Newobj, typeof(PropertyChangedEventArgs).GetConstructor(new[] { typeof(string) }));
            raiseIl.Emit(OpCodes.Callvirt, handlerType.GetMethod(nameof(PropertyChangedEventHandler.Invoke)));
            raiseIl.MarkLabel(end);
            raiseIl.Emit(OpCodes.Ret);
            return raise;
        }

        /// <summary>A constructor with the base constructor's parameters that only calls it.</summary>
        private static void DefineConstructor(TypeBuilder builder, ConstructorInfo baseConstructor)
        {
            ParameterInfo[] parameters = baseConstructor.GetParameters();
            ConstructorBuilder constructor = builder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard,
                parameters.Select(p => p.ParameterType).ToArray());
            for (int i = 0; i < parameters.Length; i++)
            {
                constructor.DefineParameter(i + 1, ParameterAttributes.None, parameters[i].Name);
            }
            ILGenerator il = constructor.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            for (int i = 1; i <= parameters.Length; i++)
            {
                il.Emit(OpCodes.Ldarg, i);
            }
            il.Emit(OpCodes.Call, baseConstructor);
            il.Emit(OpCodes.Ret);
        }

        /// <summary>
        /// Overrides the setter: when the new value differs from the current one (object.Equals), it
        /// sets it through the base setter and then raises the change for the property's name.
        /// </summary>
        private static void DefineSetter(TypeBuilder builder, PropertyInfo property, MethodInfo getter, MethodInfo setter, MethodInfo raise)
        {
            MethodAttributes access = setter.IsPublic ? MethodAttributes.Public : MethodAttributes.Family;
            MethodBuilder method = builder.DefineMethod(setter.Name,
                access | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                typeof(void), new[] { property.PropertyType });
            ILGenerator il = method.GetILGenerator();
            Label end = il.DefineLabel();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, getter);
            il.Emit(OpCodes.Box, property.PropertyType);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Box, property.PropertyType);
            il.Emit(OpCodes.Call, typeof(object).GetMethod(nameof(object.Equals), new[] { typeof(object), typeof(object) }));
            il.Emit(OpCodes.Brtrue_S, end);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, setter);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldstr, property.Name);
            il.Emit(raise.IsVirtual ? OpCodes.Callvirt : OpCodes.Call, raise);
            il.MarkLabel(end);
            il.Emit(OpCodes.Ret);
            builder.DefineMethodOverride(method, setter);
        }
    }
}
