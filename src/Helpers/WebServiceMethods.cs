/*
 * Names the HTTP verbs a web service call can use: Get or Post.
 */
namespace ZENROVIK.Helpers
{
    public enum WebServiceMethods
    {
        Get = 0,
        Post = 1,
    }
}
