/// <summary>
/// Base types of MersenneTwister and Workers.WorkerState; nothing calls a member through them.
/// </summary>
public interface IRandomSource
{
}

internal abstract class ValueBase<T>
{
}

internal interface IStateful
{
}

internal interface IValueHolder<T>
{
}

internal interface IThreadBound
{
}

internal interface ICounter
{
}
