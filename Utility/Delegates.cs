namespace Utility
{
    /// <summary>
    /// The library's own delegate types. There is deliberately no Action&lt;T&gt;: files that import
    /// both System and Utility write Action&lt;string&gt; unqualified.
    /// </summary>
    public delegate void Action();

    public delegate void Action<in T1, in T2, in T3>(T1 arg1, T2 arg2, T3 arg3);

    public delegate TResult Func<out TResult>();

    public delegate TResult Func<in T, out TResult>(T arg);

    public delegate TResult Func<in T1, in T2, out TResult>(T1 arg1, T2 arg2);
}

namespace Utility.Common
{
}

namespace Utility.Datachangedapi
{
}
