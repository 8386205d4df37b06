/*
 * An exception carrying a LibErrorCode. Its message joins fixed leading text with the code's
 * MyEnumDescription text, or the code's name, and in two of the constructors with extra caller
 * text. Each constructor writes the finished message through MyDebug.WriteLine, which records it
 * only once logging has been set up. Message returns this built text instead of the base message.
 */
namespace ConfigTool_Tools
{
    using System;

    public class LibException : Exception
    {
        private string message = string.Empty;
        public LibErrorCode ErrorCode;

        public LibException(LibErrorCode code)
        {
            this.ErrorCode = code;
            this.message = CallerGuard.ae("tL3xBdB3ovZYpQ2Ilr0CwUxrzCPLOpm7Sb87pAw6Pq4=", 2130841006U) +
                      EnumUtil.GetMyEnumDescription(code);
            MyDebug.WriteLine(this.message);
        }

        public LibException(LibErrorCode code, string Message)
        {
            this.ErrorCode = code;
            this.message = CallerGuard.ae("tL3xBdB3ovZYpQ2Ilr0CwUxrzCPLOpm7Sb87pAw6Pq4=", 2130841006U) +
                      EnumUtil.GetMyEnumDescription(code) + CallerGuard.ae("gdR_M_RT7ty", 1577547143U) + Message;
            MyDebug.WriteLine(this.message);
        }

        /// <summary>
        /// Message is a composite format string filled from args; a format that doesn't match args
        /// throws FormatException before any field is set.
        /// </summary>
        public LibException(LibErrorCode code, string Message, params object[] args)
        {
            string str = string.Format(Message, args);
            this.ErrorCode = code;
            this.message = CallerGuard.ae("tL3xBdB3ovZYpQ2Ilr0CwUxrzCPLOpm7Sb87pAw6Pq4=", 2130841006U) +
                      EnumUtil.GetMyEnumDescription(code) + CallerGuard.ae("gdR_M_RT7ty", 1577547143U) + str;
            MyDebug.WriteLine(this.message);
        }

        public override string Message
        {
            get { return this.message; }
        }
    }
}
