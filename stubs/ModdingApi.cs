// Stand-in for the modding API: a generic detour swaps the method's entry in the runtime's native table.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BepInEx.Unity.IL2CPP.Hook;
using Il2CppInterop.Runtime;

namespace GTFO.API
{
    public record NativeDetour(IntPtr Original, IntPtr Target) : INativeDetour;

    public static class Il2CppAPI
    {
        public static INativeDetour CreateGenericDetour<TClass, TDelegate>(string methodName, string returnType, string[] paramTypes, Type[] genericArguments, TDelegate to, out TDelegate original)
            where TDelegate : Delegate
        {
            // The class's initialiser registers its native methods, as the game does on load.
            RuntimeHelpers.RunClassConstructor(typeof(TClass).TypeHandle);
            var method = typeof(TClass).GetMethod(methodName);
            var old = IL2CPP.s_NativeMethods[method];
            original = Marshal.GetDelegateForFunctionPointer<TDelegate>(old);
            IL2CPP.s_NativeMethods[method] = Marshal.GetFunctionPointerForDelegate(to);
            return new NativeDetour(old, IL2CPP.s_NativeMethods[method]);
        }
    }
}
