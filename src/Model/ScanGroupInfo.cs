/*
 * Carries one scan group's IdentifiedType, which starts as IdentifiedType.None until a caller sets
 * another value.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    class ScanGroupInfo
    {
        private IdentifiedType identifiedType;

        internal IdentifiedType IdentifiedType
        {
            set { this.identifiedType = value; }
            get { return this.identifiedType; }
        }

        internal ScanGroupInfo()
        {
            this.identifiedType = IdentifiedType.None;
        }
    }
}
