#region

using System;
using System.Threading.Tasks;

#endregion

namespace Clarity.Framework.Helper;

///<summary>Http请求上传文件参数</summary>
[Serializable]
public class HttpRequestFileParam
{
    #region 属性

    ///<summary>表单Key值</summary>
    public string Key { get; set; } = string.Empty;

    ///<summary>表单中的FilePath</summary>
    /// <example>("./aaa/itemimg[1][2][3][4].jpg")</example>
    public string Value { get; set; } = string.Empty;

    /// <summary>文件实际内容</summary>
    /// <example>("helloWorld</example>
    public Func<Task<byte[]>> FileBytes { get; set; }

    #endregion 属性
}
