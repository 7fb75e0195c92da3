// Stand-in for the Il2CppInterop runtime and its interop mscorlib: only the members the plugin calls.
using System.Reflection;
using System.Runtime.InteropServices;

namespace Il2CppInterop.Runtime
{
    public static class IL2CPP
    {
        // Native code of each method, keyed by its generic definition, since instantiations share it.
        public static readonly Dictionary<MethodInfo, IntPtr> s_NativeMethods = new();

        public static string Il2CppStringToManaged(IntPtr il2CppString) => Marshal.PtrToStringUni(il2CppString);
    }
}

namespace Il2CppInterop.Runtime.Runtime
{
    public struct Il2CppMethodInfo;
}

namespace Il2CppSystem.Collections.Generic
{
    public class Dictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>;
}
