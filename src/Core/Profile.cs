/*
 * A user profile set once from its id, gamertags, name, picture and raw data. Two profiles are
 * equal only when all six fields match, while the hash uses only the id, so equal profiles always
 * hash alike.
 */
namespace PlatformTools.Core
{
    public class Profile
    {
        public string Id { get; private set; }
        public string Gamertag { get; private set; }
        public string UniqueGamertag { get; private set; }
        public string Name { get; private set; }
        public string Picture { get; private set; }
        public string RawData { get; private set; }

        public Profile(string id, string gamertag, string uniqueGamertag, string name, string picture, string rawData)
        {
            Id = id;
            Gamertag = gamertag;
            UniqueGamertag = uniqueGamertag;
            Name = name;
            Picture = picture;
            RawData = rawData;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Profile;
            return other != null && Id == other.Id && Gamertag == other.Gamertag && UniqueGamertag == other.UniqueGamertag
                && Name == other.Name && Picture == other.Picture && RawData == other.RawData;
        }

        public override int GetHashCode()
        {
            // A null id hashes to 0. Profiles that share an id but differ in name share a hash and
            // are told apart only by Equals.
            return Id == null ? 0 : Id.GetHashCode();
        }
    }
}
