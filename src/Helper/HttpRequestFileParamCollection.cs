/*
 * Holds the files for a multipart upload, keyed by form field name. Each entry pairs a name or
 * path with a deferred byte source that runs only when the uploader builds the request. Add and
 * AddFile return the collection so calls can be chained, and reusing a key replaces the earlier
 * entry. GetFileParams hands the current entries to the upload code as a list.
 */
namespace Clarity.Framework.Helper
{
    /// <summary>
    /// Http请求文件参数集合
    /// </summary>
    [Serializable]
    public class HttpRequestFileParamCollection
    {
        /// <summary>
        /// 参数列表
        /// </summary>
        private Dictionary<string, HttpRequestFileParam> list = new Dictionary<string, HttpRequestFileParam>();

        /// <summary>
        /// 初袼化
        /// </summary>
        public HttpRequestFileParamCollection()
        {
        }

        /// <summary>
        /// 添加文件
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="fileName">文件名</param>
        /// <param name="value">文件流</param>
        /// <returns></returns>
        public HttpRequestFileParamCollection Add(string key, string fileName, Func<Task<byte[]>> value)
        {
            // The indexer assignment is used instead of Dictionary.Add, so a second call with the
            // same key overwrites the entry instead of throwing. A null fileName is stored as an
            // empty string.
            this.list[key] = new HttpRequestFileParam
            {
                Key = key,
                Value = fileName ?? "",
                FileBytes = value
            };
            return this;
        }

        /// <summary>
        /// 添加文件
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="filePath">文件路袄</param>
        /// <returns></returns>
        public HttpRequestFileParamCollection AddFile(string key, string filePath)
        {
            // The file is not read here. The lambda delays File.ReadAllBytes until the uploader
            // invokes FileBytes, so a missing or unreadable path fails at upload time, not when it
            // is added. Value keeps the full path; the uploader later sends only its file-name
            // part.
            this.list[key] = new HttpRequestFileParam
            {
                Key = key,
                Value = filePath ?? "",
                FileBytes = () => Task.Run(() => File.ReadAllBytes(filePath))
            };
            return this;
        }

        /// <summary>
        /// 移除文件
        /// </summary>
        /// <param name="keys">键列表</param>
        /// <returns></returns>
        public HttpRequestFileParamCollection Remove(params string[] keys)
        {
            // A null keys array is ignored, and keys that are not present are skipped silently
            // because Dictionary.Remove just returns false.
            if (keys != null)
            {
                foreach (string key in keys)
                {
                    this.list.Remove(key);
                }
            }
            return this;
        }

        /// <summary>
        /// 获取文件参数列表
        /// </summary>
        public List<HttpRequestFileParam> GetFileParams()
        {
            // Entries come out in the dictionary's enumeration order. With no entries added, this
            // yields an empty list, not null.
            return this.list.Select(x => x.Value)?.ToList() ?? new List<HttpRequestFileParam>();
        }
    }
}
