using System.Threading.Tasks;

namespace Clarity.Framework.Helper.FormValidateHelper
{
    public interface IFormValidator
	{
		/// <summary>
		/// Text to report when Validate returns false.
		/// </summary>
		string Message { get; set; }

		/// <summary>
		/// 验证
		/// </summary>
		Task<bool> Validate(object value);
	}
}
