using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Clarity.Framework.Helper;

/// <summary>
/// 线程帮助类
/// </summary>
public static class ThreadHelper
{
    /// <summary>
    /// 多线程运行
    /// </summary>
    /// <param name="threads">线程数</param>
    /// <param name="act"></param>
    public static void MultiThreading(Int64 threads, Action<long> act)
    {
        // Runs the body once for each index from 0 to threads minus 1, with parallelism chosen by
        // the runtime, and blocks until all are done.
        Parallel.For(0, threads, act);
    }

    /// <summary>
    /// 线程执行方法体。
    /// 例如：Run(ArtisanTask.Run,false,5000);超时后会主动中断线程。
    /// </summary>
    /// <param name="actionCode"></param>
    /// <param name="isBackground"></param>
    /// <param name="waitTime"></param>
    public static void Run(Action actionCode, Boolean isBackground = false, Int32 waitTime = 0)
    {
        // Throws when actionCode is null, because Invoke is bound here. The interrupt sent after
        // a timeout ends the thread quietly.
        Action invoke = actionCode.Invoke;
        Thread trd = new Thread(() => { try { invoke(); } catch (ThreadInterruptedException) { } }) { IsBackground = isBackground };
        trd.Start();
        // When waitTime is 0 or less the method returns right away without waiting for the thread.
        if (waitTime > 0)
        {
            trd.Join(waitTime);
            // Any thread still alive is interrupted, background or not. Interrupt only takes
            // effect when the thread blocks in a wait, sleep or join; a busy thread keeps running.
            if (trd.IsAlive)
            {
                trd.Interrupt();
            }
        }
    }

    /// <summary>
    /// 线程执行方法体。
    /// 例如：Run(有返回值的方法体,false,5000);超时后会主动中断线程。
    /// </summary>
    /// <param name="functionCode"></param>
    /// <param name="isBackground"></param>
    /// <param name="waitTime"></param>
    public static T? Run<T>(Func<T?> functionCode, Boolean isBackground = false, Int32 waitTime = 30000)
    {
        // Once the timeout passes, r is returned as it stands, default unless the delegate already
        // finished.
        T? r = default;
        Thread trd = new Thread(() =>
        {
            try { r = functionCode.Invoke(); } catch (ThreadInterruptedException) { }
        })
        { IsBackground = isBackground };
        trd.Start();
        if (waitTime > 0)
        {
            trd.Join(waitTime);
            if (trd.IsAlive)
            {
                trd.Interrupt();
            }
        }
        else
        {
            // When waitTime is 0 or less this waits for the delegate with no limit.
            trd.Join();
        }
        return r;
    }

    /// <summary>
    /// 同步定时器
    /// </summary>
    public static void Run(Func<Int64, Timer, Boolean> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action<Boolean> endCallBack = null)
    {
        Int64 index = 0;
        // Setup runs on a background thread, so the method returns at once and the timer does not
        // keep the process alive.
        Thread trd = new Thread(() =>
        {
            // The interval is in milliseconds and must be positive, or the Timer constructor
            // throws on the setup thread.
            Timer myTimer = new Timer(interval);
            Boolean istrue = false;
            if (isDoBefore)
            {
                istrue = customFunc?.Invoke(index, myTimer) ?? false;
                index++;
            }
            // A true result or a reached repeatCount ends everything before the timer starts.
            if (istrue || (repeatCount > 0 && index >= repeatCount))
            {
                endCallBack?.Invoke(istrue);
                myTimer.Close();
                myTimer.Dispose();
            }
            else
            {
                myTimer.Elapsed += new ElapsedEventHandler((object source, ElapsedEventArgs e) =>
                {
                    // Stopping before the call keeps ticks from overlapping; the timer restarts
                    // only when neither the success nor the count limit ends it.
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
        })
        { IsBackground = true };
        trd.Start();
    }

    /// <summary>
    /// 启动定时器
    /// </summary>
    /// <param name="customFunc"></param>
    /// <param name="interval"></param>
    /// <param name="repeatCount"></param>
    /// <param name="isDoBefore"></param>
    /// <param name="endCallBack"></param>
    public static void Run(Func<Boolean> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action<Boolean> endCallBack = null)
    {
        // A null delegate counts as false, so only repeatCount can end the loop.
        ThreadHelper.Run((index, timer) => customFunc?.Invoke() ?? false, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke(result);
        });
    }

    /// <summary>
    /// 启动定时器
    /// </summary>
    /// <param name="customFunc"></param>
    /// <param name="interval"></param>
    /// <param name="repeatCount"></param>
    /// <param name="isDoBefore"></param>
    /// <param name="endCallBack"></param>
    public static void Run(Func<Int64, Boolean> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action<Boolean> endCallBack = null)
    {
        ThreadHelper.Run((index, timer) => customFunc?.Invoke(index) ?? false, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke(result);
        });
    }

    /// <summary>
    /// 启动定时器
    /// </summary>
    /// <param name="customFunc"></param>
    /// <param name="interval"></param>
    /// <param name="repeatCount"></param>
    /// <param name="isDoBefore"></param>
    /// <param name="endCallBack"></param>
    public static void Run(Func<Timer, Boolean> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action<Boolean> endCallBack = null)
    {
        ThreadHelper.Run((index, timer) => customFunc?.Invoke(timer) ?? false, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke(result);
        });
    }

    /// <summary>
    /// 启动定时器
    /// </summary>
    /// <param name="customAction"></param>
    /// <param name="interval"></param>
    /// <param name="repeatCount"></param>
    /// <param name="isDoBefore"></param>
    /// <param name="endCallBack"></param>
    public static void Run(Action customAction, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action endCallBack = null)
    {
        // Action wrappers always report false, so without a positive repeatCount they repeat for
        // the life of the process.
        ThreadHelper.Run((index, timer) =>
        {
            customAction?.Invoke();
            return false;
        }, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke();
        });
    }

    /// <summary>
    /// 启动定时器
    /// </summary>
    /// <param name="customFunc"></param>
    /// <param name="interval"></param>
    /// <param name="repeatCount"></param>
    /// <param name="isDoBefore"></param>
    /// <param name="endCallBack"></param>
    public static void Run(Action<Int64> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action endCallBack = null)
    {
        ThreadHelper.Run((index, timer) =>
        {
            customFunc?.Invoke(index);
            return false;
        }, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke();
        });
    }

    /// <summary>
    /// 启动定时器
    /// </summary>
    /// <param name="customFunc"></param>
    /// <param name="interval"></param>
    /// <param name="repeatCount"></param>
    /// <param name="isDoBefore"></param>
    /// <param name="endCallBack"></param>
    public static void Run(Action<Timer> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action endCallBack = null)
    {
        ThreadHelper.Run((index, timer) =>
        {
            customFunc?.Invoke(timer);
            return false;
        }, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke();
        });
    }

    /// <summary>
    /// 启动定时器
    /// </summary>
    /// <param name="customFunc"></param>
    /// <param name="interval"></param>
    /// <param name="repeatCount"></param>
    /// <param name="isDoBefore"></param>
    /// <param name="endCallBack"></param>
    public static void Run(Action<Int64, Timer> customFunc, Int64 interval, Int64 repeatCount = 0, Boolean isDoBefore = false, Action endCallBack = null)
    {
        ThreadHelper.Run((index, timer) =>
        {
            customFunc?.Invoke(index, timer);
            return false;
        }, interval, repeatCount, isDoBefore, (result) =>
        {
            endCallBack?.Invoke();
        });
    }
}
