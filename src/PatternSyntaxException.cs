using System;
using System.Runtime.Serialization;

/// <summary>
/// 标识解析异常
/// </summary>
[Serializable]
public sealed class PatternSyntaxException : Exception
{
    /// <summary>
    /// Leaves the base default message. Parser throw sites pass a formatted message, mostly with a
    /// position. No constructor adds state, so serialization is the base Exception's.
    /// </summary>
    public PatternSyntaxException()
    {
    }

    /// <summary>
    /// 创建异常类
    /// </summary>
    /// <param name="message">message</param>
    public PatternSyntaxException(String message) : base (message)
    {
    }

    /// <summary>
    /// 创建异常类
    /// </summary>
    /// <param name="message">message</param>
    /// <param name="cause">cause</param>
    public PatternSyntaxException(String message, Exception cause) : base (message, cause)
    {
    }

    /// <summary>
    /// 创建异常类
    /// </summary>
    /// <param name="context">context</param>
    /// <param name="streamingContext">streamingContext</param>
    public PatternSyntaxException(SerializationInfo context,
                             StreamingContext streamingContext)
        : base(context, streamingContext)
    {
    }
}
