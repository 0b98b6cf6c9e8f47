/// <summary>
/// Generic callback signatures for zero to four arguments: Callback variants return nothing, while
/// CallbackReturn variants return an object the caller must cast to the expected type.
/// </summary>
public delegate void Callback();
public delegate object CallbackReturn();
public delegate object CallbackReturn<T>(T arg1);
public delegate object CallbackReturn<T, U>(T arg1, U arg2);
public delegate object CallbackReturn<T, U, V>(T arg1, U arg2, V arg3);
public delegate object CallbackReturn<T, U, V, F>(T arg1, U arg2, V arg3, F arg4);
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
public delegate void Callback<T, U, V, F>(T arg1, U arg2, V arg3, F arg4);
