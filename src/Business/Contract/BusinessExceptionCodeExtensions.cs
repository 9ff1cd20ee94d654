using System.ComponentModel;
using System.Reflection;

namespace pribeRel.Business.Contract
{
    public static class BusinessExceptionCodeExtensions
    {
        /// <summary>
        /// The description given to the code, or the code's name when it has none.
        /// </summary>
        public static string GetDescription(this BusinessExceptionCode code)
        {
            // A value that is not a named member, such as 99, finds no field and returns "99".
            var attribute = typeof(BusinessExceptionCode).GetField(code.ToString())?.GetCustomAttribute<DescriptionAttribute>();

            return attribute?.Description ?? code.ToString();
        }
    }
}
