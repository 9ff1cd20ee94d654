/*
 * Signals a mock-configuration or scenario problem through the app's coded-exception type, so
 * callers handle it like any other coded error.
 */
using System;
using pribeRel.Core.Exceptions;

namespace pribeRel.Services.Http.Mock
{
    /// <summary>
    /// MockProcessor raises every one of these with code MCK000001 and puts the detail in the
    /// description.
    /// </summary>
    public class MockError : CodedException
    {
        public MockError(string code, string title, string description)
            : base(code, title, description, null)
        {
        }

        public MockError(string code, string title, string description, Exception innerException)
            : base(code, title, description, innerException)
        {
        }
    }
}
