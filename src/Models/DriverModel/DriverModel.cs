/*
 * Data shapes for a password reset call: the request carries old, new and confirm values, and the
 * reply wraps an integer status code, an integer error flag and a Status outcome.
 */
using System.Collections.Generic;

namespace MeltaVo.Models.DriverModel
{
    public class Status
    {
        public bool Succeeded { get; set; }
        public List<object> Errors { get; set; }
    }

    public class ResetPasswordResponseEntity
    {
        public int StatusCode { get; set; }
        public Status status { get; set; }
        public int HasError { get; set; }
    }

    public class ResetPasswordRequestEntity
    {
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
