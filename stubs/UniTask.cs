// Stand-in for Cysharp's UniTask (Cysharp.Threading.Tasks): a small replacement built on System.Threading.Tasks.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks;

/// <summary>
/// PlayerLoopTiming here has only Update, while UniTask's enum has many more timings.
/// </summary>
public enum PlayerLoopTiming { Update }

[AsyncMethodBuilder(typeof(UniTaskMethodBuilder))]
public readonly struct UniTask(Task task)
{
    private const int FrameMilliseconds = 10;

    public TaskAwaiter GetAwaiter() => (task ?? Task.CompletedTask).GetAwaiter();

    /// <summary>
    /// Completes at once and stays on the calling thread in this stub, unlike UniTask, which
    /// resumes on Unity's main thread.
    /// </summary>
    public static UniTask SwitchToMainThread() => default;

    /// <summary>
    /// Polls the predicate every 10 milliseconds of wall time in this stub, while UniTask checks it
    /// once per player-loop frame at the given timing.
    /// </summary>
    public static async UniTask WaitWhile(Func<bool> predicate, PlayerLoopTiming timing, CancellationToken cancellationToken)
    {
        while (predicate())
        {
            await Task.Delay(FrameMilliseconds, cancellationToken);
        }
    }

    public void Forget() => task?.ContinueWith(t => UnityEngine.Debug.LogError(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
}

[AsyncMethodBuilder(typeof(UniTaskMethodBuilder<>))]
public readonly struct UniTask<T>(Task<T> task)
{
    public TaskAwaiter<T> GetAwaiter() => task.GetAwaiter();
}

public struct UniTaskMethodBuilder
{
    private AsyncTaskMethodBuilder builder;
    public static UniTaskMethodBuilder Create() => new() { builder = AsyncTaskMethodBuilder.Create() };
    public UniTask Task => new(builder.Task);
    public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => builder.Start(ref stateMachine);
    public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
    public void SetResult() => builder.SetResult();
    public void SetException(Exception exception) => builder.SetException(exception);
    public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine => builder.AwaitOnCompleted(ref awaiter, ref stateMachine);
    public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine => builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
}

public struct UniTaskMethodBuilder<T>
{
    private AsyncTaskMethodBuilder<T> builder;
    public static UniTaskMethodBuilder<T> Create() => new() { builder = AsyncTaskMethodBuilder<T>.Create() };
    public UniTask<T> Task => new(builder.Task);
    public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => builder.Start(ref stateMachine);
    public void SetStateMachine(IAsyncStateMachine stateMachine) => builder.SetStateMachine(stateMachine);
    public void SetResult(T result) => builder.SetResult(result);
    public void SetException(Exception exception) => builder.SetException(exception);
    public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine => builder.AwaitOnCompleted(ref awaiter, ref stateMachine);
    public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
        where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine => builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
}
