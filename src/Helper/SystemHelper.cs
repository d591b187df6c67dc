/*
 * Reports facts about the host machine, the runtime and the current process, mostly as thin
 * wrappers over Environment, RuntimeInformation and Process. The network methods read interfaces
 * through NetworkInterface and map them to SystemNetworkInterface. The Id on that object is what
 * GetNetworkSpeedAsync takes to find the same interface again. Speed sampling reads the IPv4 byte
 * counters twice, four seconds apart, and returns the differences.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Diagnostics;

namespace Clarity.Framework.Helper;

/// <summary>
/// 系统帮助类
/// </summary>
public static class SystemHelper
{
    /// <summary>
    /// 获取正在执行的主程序路径
    /// </summary>
    public static String GetExecutingPath()
    {
        // Starts empty so that a null parent directory still leaves a string for the separator
        // check below.
        String path = "";
        try
        {
            // Takes the folder of the assembly that holds this helper. If the helper ships in its
            // own library, that can differ from the entry program's folder.
            path = Directory.GetParent(Assembly.GetExecutingAssembly().Location)?.FullName ?? "";
        }
        // An assembly with no location, as in a single-file app, gives the app's base folder.
        catch { path = AppContext.BaseDirectory; }

        // Guarantees a trailing separator so callers can append a file name directly. For example,
        // "/srv/app" becomes "/srv/app/", while an empty path becomes just the separator.
        if (!path.EndsWith($"{Path.DirectorySeparatorChar}"))
        {
            path = $"{path}{Path.DirectorySeparatorChar}";
        }

        return path;
    }

    /// <summary>
    /// CPU核心总数
    /// </summary>
    public static Int32 GetCpuCount() => Environment.ProcessorCount;

    /// <summary>
    /// 获取服务器名称
    /// </summary>
    public static String GetServerName() => Environment.MachineName;

    /// <summary>
    /// 域名称
    /// </summary>
    public static String GetUserDomainName() => Environment.UserDomainName;

    /// <summary>
    /// 获取操作系统名称
    /// </summary>
    public static String GetOSName() => RuntimeInformation.OSDescription;

    /// <summary>
    /// 是否为64位操作系统
    /// </summary>
    public static Boolean Is64BitOperatingSystem() => Environment.Is64BitOperatingSystem;

    /// <summary>
    /// 获取操作系统的位体系结构
    /// </summary>
    public static String GetOSBitArchitecture() => RuntimeInformation.OSArchitecture.ToString();

    /// <summary>
    /// Framework的版本
    /// </summary>
    public static String GetFrameworkVersion() => Environment.Version.ToString();

    /// <summary>
    /// Framework的版本描述
    /// </summary>
    public static String GetFrameworkDescription() => RuntimeInformation.FrameworkDescription;

    /// <summary>
    /// 获取应用程序名称
    /// </summary>
    public static String GetApplicationName() => AppDomain.CurrentDomain.FriendlyName;

    /// <summary>
    /// 获取OS版本号
    /// </summary>
    public static String GetOSVersion() => Environment.OSVersion.ToString();

    /// <summary>
    /// 获取当前应用程序工作集大小 字节
    /// </summary>
    public static long GetUsedMemoryBytes() => Environment.WorkingSet;

    /// <summary>
    /// 获取当前应用程序启动时间
    /// </summary>
    public static DateTime GetProcessStartTime()
    {
        // The Process handle is disposed on return, and StartTime is given in local time.
        using var process = Process.GetCurrentProcess();
        return process.StartTime;
    }

    /// <summary>
    /// 获取Tcp数
    /// </summary>
    public static long GetTCPCount()
    {
        IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
        // Counts the active TCP connections of the whole machine, not only those of this process.
        TcpConnectionInformation[] tcpConnections = properties.GetActiveTcpConnections();
        return tcpConnections?.Length ?? 0;
    }

    /// <summary>
    /// 获取第一个运行中且有网关的网络
    /// </summary>
    /// <returns></returns>
    public static SystemNetworkInterface? GetFirstRunningNetworkInfo()
    {
        // Picks the first interface, in the order the OS reports them, that is not loopback, is Up
        // and has a first gateway with a non-blank address. A machine with no such interface
        // yields null.
        NetworkInterface? networkInterface = NetworkInterface.GetAllNetworkInterfaces()?
            .FirstOrDefault(n =>
                n.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                n.OperationalStatus == OperationalStatus.Up &&
                !string.IsNullOrWhiteSpace(n.GetIPProperties().GatewayAddresses.FirstOrDefault()?.Address?.ToString()));

        if (networkInterface != null)
        {
            // Status is always true here because the filter above required Up. IP receives the
            // first gateway address, not an address assigned to the interface.
            return new SystemNetworkInterface
            {
                Id = networkInterface.Id,
                NetworkName = networkInterface.Name,
                Description = networkInterface.Description,
                Status = true,
                IP = networkInterface.GetIPProperties().GatewayAddresses.FirstOrDefault()?.Address?.ToString() ?? "",
                Speed = networkInterface.Speed
            };
        }

        return null;
    }

    /// <summary>
    /// 返回所有网络信息
    /// </summary>
    /// <returns></returns>
    public static IEnumerable<SystemNetworkInterface> GetAllNetworkInfos()
    {
        // Runs lazily as an iterator, so the interfaces are read when enumeration starts and read
        // again on every new enumeration.
        NetworkInterface[]? networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
        if (networkInterfaces != null)
        {
            foreach (NetworkInterface networkInterface in networkInterfaces)
            {
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    // Loopback interfaces are left out, and every other interface appears once. Up
                    // interfaces carry the reported link speed, while any other status maps to
                    // Status false and Speed 0.
                    if (networkInterface.OperationalStatus == OperationalStatus.Up)
                    {
                        yield return new SystemNetworkInterface
                        {
                            Id = networkInterface.Id,
                            NetworkName = networkInterface.Name,
                            Description = networkInterface.Description,
                            Status = true,
                            IP = networkInterface.GetIPProperties().GatewayAddresses.FirstOrDefault()?.Address?.ToString() ?? "",
                            Speed = networkInterface.Speed
                        };
                    }
                    else
                    {
                        yield return new SystemNetworkInterface
                        {
                            Id = networkInterface.Id,
                            NetworkName = networkInterface.Name,
                            Description = networkInterface.Description,
                            Status = false,
                            IP = networkInterface.GetIPProperties().GatewayAddresses.FirstOrDefault()?.Address?.ToString() ?? "",
                            Speed = 0
                        };
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取网络速度
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static async Task<(long, long)> GetNetworkSpeedAsync(string id)
    {
        // Matches on the Id that the two listing methods expose. An unknown Id or an interface
        // that is not Up returns (0, 0) at once, without the four-second wait.
        NetworkInterface? networkInterface = NetworkInterface.GetAllNetworkInterfaces()?.FirstOrDefault(x => x.Id == id);
        if (networkInterface != null && networkInterface.OperationalStatus == OperationalStatus.Up)
        {
            // The pair is (bytes sent, bytes received) over the sampling window, not a per-second
            // rate.
            return await GetCurrentSpeed(networkInterface);
        }
        return (0, 0);
    }

    /// <summary>
    /// 获取当前速度
    /// </summary>
    /// <param name="networkInterface"></param>
    /// <returns></returns>
    public static async Task<(long, long)> GetCurrentSpeed(this NetworkInterface networkInterface)
    {
        // Usable as an extension on NetworkInterface; a null instance gives (0, 0).
        if (networkInterface != null)
        {
            // First snapshot of the IPv4 counters; traffic over IPv6 is not counted.
            IPv4InterfaceStatistics stats = networkInterface.GetIPv4Statistics();
            long currentSent = stats.BytesSent;
            long currentReceived = stats.BytesReceived;
            // Sleeps a thread-pool thread for 4000 ms, then takes a second snapshot. For example,
            // 10,000 bytes sent before and 14,000 after yields 4,000, which is 1,000 bytes per
            // second once divided by four.
            return await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(4000);
                IPv4InterfaceStatistics stats = networkInterface.GetIPv4Statistics();
                return (stats.BytesSent - currentSent, stats.BytesReceived - currentReceived);
            });
        }
        return (0, 0);
    }
}

/// <summary>
/// 系统网络信息类
/// </summary>
[Serializable]
public class SystemNetworkInterface
{
    /// <summary>
    /// 速度
    /// </summary>
    public long Speed { get; set; } = 0;

    /// <summary>
    /// ID
    /// </summary>
    public String Id { get; set; } = string.Empty;
    /// <summary>
    /// 网络名称
    /// </summary>
    public String NetworkName { get; set; } = string.Empty;
    /// <summary>
    /// 描述
    /// </summary>
    public String Description { get; set; } = string.Empty;
    /// <summary>
    /// 状态
    /// </summary>
    public bool Status { get; set; } = false;
    /// <summary>
    /// ip
    /// </summary>
    public String IP { get; set; } = string.Empty;
}
