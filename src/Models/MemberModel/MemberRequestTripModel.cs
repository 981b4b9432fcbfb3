/*
 * Request and reply shapes for member account setup, trip completion, feedback and trip lists.
 * Replies share the integer StatusCode and HasError wrapper, usually with a Message string, while
 * request types carry only inputs. MemberTripResponse splits a member's trips into current, past
 * and pending lists, and the pending list uses PendingTrip groups.
 */
using System.Collections.Generic;

namespace MeltaVo.Models.MemberModel
{
    public class FeedbackQuestionDetailEntity
    {
        public int StatusCode { get; set; }
        public List<CancellationReason> CancellationReasons { get; set; }
        public int HasError { get; set; }
    }
    public class CancellationReason
    {
        public int QuestionId { get; set; }
        public string Question { get; set; }
        public string QuestionType { get; set; }
    }
    /// <summary>
    /// Answer and Answers have the same two fields but differ in the type of Rate: it is int here
    /// and byte in Answers, which holds only 0 to 255.
    /// </summary>
    public class Answer
    {
        public int QuestionId { get; set; }
        public int Rate { get; set; }
    }
    public class MemberCompleteTripEntity
    {
        public int TripLegId { get; set; }
        public string Note { get; set; }
        public bool IsSupervisorCall { get; set; }
        /// <summary>
        /// Answers stays null unless it is set, so code that iterates it must handle null.
        /// </summary>
        public List<Answer> Answers { get; set; }
    }
    public class MemberCompleteTripResponseEntity
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public int HasError { get; set; }
    }
    public class MemberConfirmEntity
    {
        public string InsuranceId { get; set; }
        public string DOB { get; set; }
        public string ZipCode { get; set; }
    }
    public class MemberCreateAccountResponseEntity
    {
        public int StatusCode { get; set; }
        public int HasError { get; set; }
        public string Message { get; set; }
    }
    /// <summary>
    /// Has the same three fields as MemberCreateAccountResponseEntity, but as a separate type its
    /// values cannot be assigned from one to the other without copying.
    /// </summary>
    public class MemberCreateAccountResponseEntityExists
    {
        public int StatusCode { get; set; }
        public int HasError { get; set; }
        public string Message { get; set; }
    }
    /// <summary>
    /// Unlike the reply classes, this reports its outcome as a bool Succeeded with a list of error
    /// strings rather than an integer flag.
    /// </summary>
    public class Message
    {
        public bool Succeeded { get; set; }
        public List<string> Errors { get; set; }
    }

    public class MemberCreateAccountRequestEntity
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string FavRadioStation { get; set; }
        public string FilePath { get; set; }
        public string MemberId { get; set; }
        public string Code { get; set; }
    }
    public class MemberTripResponse
    {
        public List<ProviderMemberTripsEntity> CurrentTrips { get; set; }
        public List<ProviderMemberTripsEntity> PastTrips { get; set; }
        public List<PendingTrip> PendingTrips { get; set; }
    }
    public class MemberTripResponseEntity
    {
        public int StatusCode { get; set; }
        public MemberTripResponse MemberTripResponse { get; set; }
        public int HasError { get; set; }
    }

    public class MemberUpdateRequestEntity
    {
        public string FilePath { get; set; }
        public string FavRadioStation { get; set; }
    }
    public class MemberUpdateReponseEntity
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public int HasError { get; set; }
    }
    public class SetFeedbackEntity
    {
        /// <summary>
        /// TripLegId is long here but int in MemberCompleteTripEntity, so passing this value to the
        /// int field needs a cast, which overflows above int.MaxValue.
        /// </summary>
        public long TripLegId { get; set; }
        public int FeedBack { get; set; }
        public bool IsSupervisorCall { get; set; }
        public List<Answers> Answers { get; set; }
    }
    public class Answers
    {
        public int QuestionId { get; set; }
        public byte Rate { get; set; }
    }
}
