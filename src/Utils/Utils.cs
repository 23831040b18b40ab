// The studio's utilities namespace, which the old shop window imports; nothing of it is called.
namespace Utils
{
}
