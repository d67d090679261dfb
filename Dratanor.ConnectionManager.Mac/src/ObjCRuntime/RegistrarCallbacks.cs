// Stands in for the class that the Apple build's static registrar generates into each app
// assembly (__Registrar_Callbacks__, named without a using by the controllers). Controllers name it
// in [DynamicDependency] so the trimmer keeps their registrar callbacks; nothing here is trimmed or
// registered, so it holds no callbacks.
internal static class __Registrar_Callbacks__
{
}
