// The namespaces CMHeadItem and UIButtonDot import; nothing in this code lives in them.
namespace Ins { }
namespace Gamedata { }
