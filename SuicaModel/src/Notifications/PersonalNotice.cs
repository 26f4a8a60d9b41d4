/*
 * Holds a notice ID and whether its dialog should be shown, serialized to JSON and compared by
 * value.
 */
using System;

namespace Suica.Model.Notifications
{
    public class PersonalNotice : IEquatable<PersonalNotice?>
    {
        /// <summary>
        /// お知らせのタイトルID
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public int Id { get; set; }

        /// <summary>
        /// このお知らせのダイアログを表示するか
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public Boolean WillShowing { get; set; }

        public PersonalNotice(int id, bool willShowing)
        {
            Id = id;
            WillShowing = willShowing;
        }

        public override bool Equals(object? obj)
        {
            // Any null or non-PersonalNotice object becomes null through as, so the typed overload
            // returns false.
            return Equals(obj as PersonalNotice);
        }

        public bool Equals(PersonalNotice? other)
        {
            // Two notices are equal only when both Id and WillShowing match.
            return other != null &&
                   Id == other.Id &&
                   WillShowing == other.WillShowing;
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply-add wrap on overflow instead of throwing; both fields
            // feed the hash, matching Equals.
            unchecked
            {
                int hashCode = -1452533100;
                hashCode = hashCode * -1521134295 + Id.GetHashCode();
                hashCode = hashCode * -1521134295 + WillShowing.GetHashCode();
                return hashCode;
            }
        }
    }
}
