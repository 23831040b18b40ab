// The studio's core time-handling namespace, which the new shop window imports; nothing of it is called.
namespace BraveCore.TimeHandle
{
}
