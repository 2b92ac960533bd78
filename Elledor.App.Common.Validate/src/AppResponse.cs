using System.Collections.Generic;

namespace Elledor.App.Common.Validate
{
    public enum AppErrorCode
    {
        /// <summary>A field's content is longer than its definition allows.</summary>
        ContentInvalidLength
    }

    /// <summary>One error: its code, the 1-based record it belongs to and the text shown to the user.</summary>
    public class AppError
    {
        public AppError(AppErrorCode code, int record, string description)
        {
            Code = code;
            Record = record;
            Description = description;
        }

        public AppErrorCode Code { get; private set; }
        public int Record { get; private set; }
        public string Description { get; private set; }

        public override string ToString() { return Description; }
    }

    /// <summary>Outcome of a check: Result and the errors collected.</summary>
    public class AppResponse
    {
        private readonly List<AppError> _errors = new List<AppError>();

        public bool Result { get; set; }
        public List<AppError> ErrorCollection { get { return _errors; } }
    }
}
