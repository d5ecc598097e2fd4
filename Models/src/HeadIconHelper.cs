/*
 * Tags a photo head icon by putting a colon in front of the image name, then detects and strips
 * that tag.
 */
namespace Models
{
    public static class HeadIconHelper
    {
        public static string MakePhotoHeadIcon(string imageName)
        {
            return $":{imageName}";
        }

        public static bool IsPhotoHeadIcon(string name)
        {
            return name.StartsWith(":");
        }

        public static string Parse(string name, out bool isPhoto)
        {
            isPhoto = IsPhotoHeadIcon(name);
            if(isPhoto)
            {
                // Drops only the single leading colon, so ":pic" gives "pic" and sets isPhoto to
                // true.
                return name.Substring(1);
            }
            return name;
        }
    }
}
