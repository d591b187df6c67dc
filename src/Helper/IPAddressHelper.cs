/*
 * Looks up geolocation data for an IP address through an HTTP JSON service whose base address is
 * held in IpApiUrl. GetServiceIPAsync queries the bare base address, so the reply describes the
 * address the request comes from. GetAddressDataFromIPAsync appends the given IP and maps the
 * reply into QueryIPAddressResult, which GetAddressFromIpAsync then flattens into one text. Each
 * call builds a client from HttpHelper, deserializes the body into IpResultData and accepts it
 * only when its status field reads "success". Any exception or other reply gives an empty or null
 * result instead of a throw.
 */
using System.Net;
using System.Text.Json.Serialization;

namespace Clarity.Framework.Helper;

/// <summary>
/// ip地址
/// </summary>
public class IPAddressHelper {
    /// <summary>
    /// ip-api 查询服务的地址，查询的IP接在其后
    /// </summary>
    public static string IpApiUrl { get; set; } = "http://ip-api.com/json/";

    /// <summary>
    /// 服务器端IP地址信息
    /// </summary>
    public static async Task<(string ip, string address)> GetServiceIPAsync() {
        // Both values start empty, so every failure path, including the catch, returns a pair of
        // empty strings rather than null.
        string ip = string.Empty;
        string address = string.Empty;

        try {
            string url = IpApiUrl;
            using (IHttpRequest client = HttpHelper.GetHttpClient()) {

                // The client timeout is set to 3 through SetTimeOut before the request is sent.
                client.SetTimeOut(3);

                var result = await client.GetAsync(url);

                if(result.Status == HttpStatusCode.OK) {
                    IpResultData? rt = result.Msg.JsonDeserializer<IpResultData>();

                    if(rt?.status == "success") {
                        ip = rt.query ?? "";
                        // Parts are joined with single spaces without a null check, so country
                        // "X", region "Y" and city null give "X Y " with a trailing space.
                        address = rt.country + " " + rt.regionName + " " + rt.city;
                    }
                }
                return (ip, address);
            }
        } catch {
            return (ip, address);
        }
    }

    /// <summary>
    /// 通过IP获取地址
    /// </summary>
    /// <param name="ip"></param>
    /// <returns></returns>
    public static async Task<string> GetAddressFromIpAsync(string ip) {
        QueryIPAddressResult? res = await GetAddressDataFromIPAsync(ip);

        // A null result from a failed lookup counts as false, so the caller gets an empty string.
        if(res?.Status ?? false) {
            return res.Country + " " + res.Region + " " + res.City;
        }

        return "";
    }

    /// <summary>
    /// 通过IP获取地址
    /// </summary>
    public static async Task<QueryIPAddressResult?> GetAddressDataFromIPAsync(string ip) {
        try {
            // The IP is appended directly with no separator, so IpApiUrl must end with the path
            // separator; an empty ip queries the base address alone, as GetServiceIPAsync does.
            string url = IpApiUrl + ip;
            using (IHttpRequest client = HttpHelper.GetHttpClient()) {

                client.SetTimeOut(3);

                var result = await client.GetAsync(url);

                if(result.Status == HttpStatusCode.OK) {
                    IpResultData? rt = result.Msg.JsonDeserializer<IpResultData>();

                    // Status is always copied as true here, because only successful replies build
                    // a result; every other outcome returns null.
                    if(rt?.status == "success") {
                        return new QueryIPAddressResult() {
                            Status = rt.status == "success",
                            Country = rt.country,
                            Region = rt.regionName,
                            City = rt.city,
                            Latitude = rt.lat,
                            Longitude = rt.lon,
                            Timezone = rt.timezone,
                            Isp = rt.isp
                        };
                    }
                }
                return null;
            }
        } catch {
            return null;
        }
    }
}

/// <summary>
/// Lookup result handed to callers; Status stays false unless it is set from a successful reply.
/// </summary>
public class QueryIPAddressResult {
    public string Country { get; set; }
    public string Region { get; set; }
    public string City { get; set; }
    public decimal Latitude { get; set; }
    public decimal Longitude { get; set; }
    public string Timezone { get; set; }
    public string Isp { get; set; }
    public bool Status { get; set; } = false;
}

#region ip-api 实体
/// <summary>
/// Mirrors the JSON reply field by field; the lowercase property names match the reply keys under
/// the default case-sensitive deserialization, and "as" is mapped through JsonPropertyName because
/// it is a C# keyword.
/// </summary>
[Serializable]
internal class IpResultData {
    public string status { get; set; }
    public string query { get; set; }
    public string country { get; set; }
    public string countryCode { get; set; }
    public string region { get; set; }
    public string regionName { get; set; }
    public string city { get; set; }
    public string zip { get; set; }
    public decimal lat { get; set; }
    public decimal lon { get; set; }
    public string timezone { get; set; }
    public string isp { get; set; }
    public string org { get; set; }
    [JsonPropertyName("as")]
    public string As { get; set; }
}
#endregion
