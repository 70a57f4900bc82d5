/*
 * Plain data holder for license details: product, name, email, a numeric license value and a
 * token.
 */
namespace WeldeNex
{
    public class licenseDataClass
    {
        public string product { set; get; }
        public string name { set; get; }
        public string email { set; get; }
        public int license { set; get; }
        public string token { set; get; }
    }
}
