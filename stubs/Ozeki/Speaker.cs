// Stand-in for the Ozeki VoIP SDK's speaker media handler (Ozeki.Media.MediaHandlers.Speaker); not the SDK.
// Only the type: the program keeps a field of it and calls none of its members.
namespace Ozeki.Media.MediaHandlers
{
    public class Speaker
    {
    }
}
