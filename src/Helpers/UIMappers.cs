/*
 * Declares an empty internal class with no members or behavior.
 */
using ZENROVIK.Models;

namespace ZENROVIK.Helpers
{
    class UIMappers
    {
    }
}
