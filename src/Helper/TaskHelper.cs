/*
 * Wraps delegates in tasks in three ways: a wait that a CancellationToken can cut short, a run
 * followed by a callback continuation, and a long-running start. The timer overloads each adapt
 * their delegate to the Func<Int64, Timer, Boolean> core, which passes a running call index and
 * the timer. The core stops when the delegate returns true or the index reaches repeatCount, then
 * reports through endCallBack. Action-based overloads always return false, so only repeatCount
 * ends them, and 0 means no limit.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Clarity.Framework.Helper;

/// <summary>
/// 异步帮助类
/// </summary>
public static class TaskHelper
{
    /// <summary>
    /// 返回异步结果
    /// </summary>
    public static Task<T> InTask<T>(this T result)
    {
        // Returns a task already completed with the given value, so a plain value can stand where
        // a Task<T> is expected.
        TaskCompletionSource<T> source = new TaskCompletionSource<T>();
        source.SetResult(result);
        return source.Task;
    }

    /// <summary>
    /// 异步调用(超时)
    /// </summary>
    /// <param name="delegateAction">委托方法</param>
    /// <param name="cancellationToken">任务取消标记，为null则无超时</param>
    public static async Task<bool> Run(Action delegateAction, CancellationToken? cancellationToken = null)
    {
        // A null token becomes CancellationToken.None, which never fires, so the delay below never
        // ends and the wait lasts as long as the delegate.
        CancellationToken currentCancellationToken = cancellationToken ?? CancellationToken.None;
        Task<bool> tsk = Task.Run(() =>
        {
            delegateAction?.Invoke();
            return true;
        });

        // Returns when the delegate ends or the token is cancelled, and does not throw for a
        // faulted delegate. Cancellation leaves the delegate running in the background.
        await Task.WhenAny(tsk, Task.Delay(-1, currentCancellationToken));

        // True only if the token is not cancelled and the delegate finished without an exception.
        // Short-circuiting means Result is read only on a completed, non-faulted task.
        return !currentCancellationToken.IsCancellationRequested && tsk.IsCompleted && !tsk.IsFaulted && !tsk.IsCanceled && tsk.Result;
    }

    /// <summary>
    /// 异步调用
    /// </summary>
    /// <param name="delegateAction">委托方法</param>
    /// <param name="callback">回调方法</param>
    /// <param name="cancellationToken">任务取消标记，为null则无超时</param>
    public static async Task Run(Action delegateAction, Action<Task> callback, CancellationToken? cancellationToken = null)
    {
        CancellationToken currentCancellationToken = cancellationToken ?? CancellationToken.None;
        // The token only prevents a start when it is already cancelled, and it can cancel the
        // continuation, which makes the await throw. The callback receives the delegate's task
        // even when it faulted, so its exception surfaces only there.
        await Task.Run(delegateAction, currentCancellationToken).ContinueWith(callback, currentCancellationToken);
    }

    /// <summary>
    /// 异步长调用
    /// </summary>
    /// <param name="delegateAction">委托方法</param>
    public static async Task RunLong(Action delegateAction)
    {
        // LongRunning asks the scheduler for a dedicated thread rather than a pool thread.
        await Task.Factory.StartNew(delegateAction, TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// 异步调用(超时)
    /// </summary>
    /// <typeparam name="T">返回参数类型</typeparam>
    /// <param name="delegateFunc">委托方法</param>
    /// <param name="cancellationToken">任务取消标记，为null则无超时</param>
    public static async Task<(bool, T?)> Run<T>(Func<T?> delegateFunc, CancellationToken? cancellationToken = null)
    {
        CancellationToken currentCancellationToken = cancellationToken ?? CancellationToken.None;
        // A null delegate completes with default(T) and counts as success.
        Task<T?> tsk = Task.Run(() => delegateFunc == null ? default(T?) : delegateFunc.Invoke());
        await Task.WhenAny(tsk, Task.Delay(-1, currentCancellationToken));
        bool success = !currentCancellationToken.IsCancellationRequested && tsk.IsCompleted && !tsk.IsFaulted && !tsk.IsCanceled;
        // A failed or cancelled run returns (false, default).
        return (success, success ? tsk.Result : default(T?));
    }

    /// <summary>
    /// 异步调用
    /// </summary>
    /// <typeparam name="T">返回参数类型</typeparam>
    /// <param name="delegateFunc">委托方法</param>
    /// <param name="callback">回调方法</param>
    /// <param name="cancellationToken">任务取消标记，为null则无超时</param>
    public static async Task Run<T>(Func<T?> delegateFunc, Action<Task<T?>> callback, CancellationToken? cancellationToken = null)
    {
        CancellationToken currentCancellationToken = cancellationToken ?? CancellationToken.None;
        await Task.Run(delegateFunc, currentCancellationToken).ContinueWith(callback, currentCancellationToken);
    }

    /// <summary>
    /// 异步长调用
    /// </summary>
    /// <param name="delegateFunc">委托方法</param>
    public static async Task<T?> RunLong<T>(Func<T?> delegateFunc)
    {
        return await Task.Factory.StartNew(delegateFunc, TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// 异步定时器
    /// </summary>
    public static async Task Run(Func<Int64, Timer, Boolean> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action<Boolean> endCallBack = null)
    {
        // Shared by the immediate call and the timer handler, and passed to the delegate as its
        // zero-based call number.
        Int64 index = 0;
        // The lambda returns as soon as the timer is set up, so awaiting this method only waits
        // for setup. The real end is signalled through endCallBack.
        await Task.Run(() =>
        {
            // The interval is in milliseconds, and the Timer constructor throws for zero or
            // negative values.
            Timer myTimer = new Timer(interval);
            Boolean istrue = false;
            if (isDoBefore)
            {
                // With isDoBefore the delegate runs once right away, and a true result or a
                // reached repeatCount ends everything before the timer starts.
                istrue = customFunc?.Invoke(index, myTimer) ?? false;
                index++;
            }
            // For example, repeatCount 1 with isDoBefore true leaves index at 1 after the
            // immediate call. endCallBack(false) then runs and no tick ever happens.
            if (istrue || (repeatCount > 0 && index >= repeatCount))
            {
                endCallBack?.Invoke(istrue);
                myTimer.Close();
                myTimer.Dispose();
            }
            else
            {
                // Stopping before the call and restarting after it keeps calls from overlapping
                // and measures each interval from the end of the previous call. For example,
                // repeatCount 3 without isDoBefore calls with index 0, 1 and 2, then
                // endCallBack(false).
                myTimer.Elapsed += new ElapsedEventHandler((object source, ElapsedEventArgs e) =>
                {
                    myTimer.Stop();
                    istrue = customFunc?.Invoke(index, myTimer) ?? false;
                    index++;
                    if (istrue)
                    {
                        endCallBack?.Invoke(istrue);
                        myTimer.Close();
                        myTimer.Dispose();
                    }
                    else if (repeatCount > 0 && index >= repeatCount)
                    {
                        endCallBack?.Invoke(istrue);
                        myTimer.Close();
                        myTimer.Dispose();
                    }
                    else
                    {
                        myTimer.Start();
                    }
                });
                myTimer.Enabled = true;
                myTimer.AutoReset = true;
                myTimer.Start();
            }
        });
    }

    /// <summary>
    /// 异步定时器
    /// </summary>
    public static async Task Run(Func<Boolean> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action<Boolean> endCallBack = null)
    {
        await TaskHelper.Run((index, timer) => customFunc?.Invoke() ?? false, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke(result);
        });
    }

    /// <summary>
    /// 异步定时器
    /// </summary>
    public static async Task Run(Func<Int64, Boolean> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action<Boolean> endCallBack = null)
    {
        await TaskHelper.Run((index, timer) => customFunc?.Invoke(index) ?? false, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke(result);
        });
    }

    /// <summary>
    /// 异步定时器
    /// </summary>
    public static async Task Run(Func<Timer, Boolean> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action<Boolean> endCallBack = null)
    {
        await TaskHelper.Run((index, timer) => customFunc?.Invoke(timer) ?? false, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke(result);
        });
    }

    /// <summary>
    /// 异步定时器
    /// </summary>
    public static async Task Run(Action customAction, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action endCallBack = null)
    {
        // Returning false means only repeatCount ends this timer. With repeatCount 0 it runs
        // indefinitely and endCallBack is never called.
        await TaskHelper.Run((index, timer) =>
        {
            customAction?.Invoke();
            return false;
        }, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke();
        });
    }

    /// <summary>
    /// 异步定时器
    /// </summary>
    public static async Task Run(Action<Int64> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action endCallBack = null)
    {
        await TaskHelper.Run((index, timer) =>
        {
            customFunc?.Invoke(index);
            return false;
        }, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke();
        });
    }

    /// <summary>
    /// 异步定时器
    /// </summary>
    public static async Task Run(Action<Timer> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action endCallBack = null)
    {
        await TaskHelper.Run((index, timer) =>
        {
            customFunc?.Invoke(timer);
            return false;
        }, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke();
        });
    }

    /// <summary>
    /// 异步定时器
    /// </summary>
    public static async Task Run(Action<Int64, Timer> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action endCallBack = null)
    {
        await TaskHelper.Run((index, timer) =>
        {
            customFunc?.Invoke(index, timer);
            return false;
        }, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke();
        });
    }

}
