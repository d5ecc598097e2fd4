/*
 * Builds random player names from the first-name and last-name lists that Start loads from
 * configuration.
 */
using Common;

namespace Models
{
    public class NameLibrary : Singleton<NameLibrary>
    {
        public string[] FirstNames { get; private set; }
        public string[] LastNames { get; private set; }

        public void Start()
        {
            FirstNames = Singleton<ConfigManager>.Instance.Get<string[]>("FirstNames.json");
            LastNames = Singleton<ConfigManager>.Instance.Get<string[]>("LastNames.json");
        }

        public void Stop()
        {
            
        }

        public string RandName()
        {
            // Start must have run first, or FirstNames is null and reading its Length throws. The
            // name is a first name, a last name and the number from Next(100, 1000), joined with
            // no separator.
            var firstName = FirstNames[SafeRandom.Instance.Next(0, FirstNames.Length)];
            var lastName = LastNames[SafeRandom.Instance.Next(0, LastNames.Length)];
            return string.Format("{0}{1}{2}", firstName, lastName, SafeRandom.Instance.Next(100, 1000));
        }
    }
}
