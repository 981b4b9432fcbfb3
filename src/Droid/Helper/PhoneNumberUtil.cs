/*
 * Declares an empty helper class whose only member is a parameterless constructor.
 */
namespace MeltaVo.Droid.Helper
{
    class PhoneNumberUtil
    {
        public PhoneNumberUtil()
        {
        }
    }
}
