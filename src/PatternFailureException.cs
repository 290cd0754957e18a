using System;
using System.Runtime.Serialization;

/// <summary>
/// 自动生成失败异常类
/// </summary>
[Serializable]
public sealed class PatternFailureException : Exception
{
    /// <summary>
    /// 构建异常类
    /// </summary>
    public PatternFailureException() : base()
    {
    }

    /// <summary>
    /// 构建异常类
    /// </summary>
    /// <param name="message">message</param>
    public PatternFailureException(String message) : base(message)
    {
    }

    /// <summary>
    /// 构建异常类
    /// </summary>
    /// <param name="message">message</param>
    /// <param name="cause">cause</param>
    public PatternFailureException(String message, Exception cause) : base(message, cause)
    {
    }

    /// <summary>
    /// 构建异常类
    /// </summary>
    /// <param name="context">context</param>
    /// <param name="streamingContext">streamingContext</param>
    public PatternFailureException(SerializationInfo context,
                             StreamingContext streamingContext)
        : base(context, streamingContext)
    {
    }
}
