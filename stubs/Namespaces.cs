// Stand-in for the SimpleJSON and Soomla.Store plug-ins: src/ only names these namespaces in
// `using` directives and calls nothing in them. An empty namespace declaration is enough for C#
// to accept such a directive, so no types are declared.
namespace SimpleJSON
{
}

namespace Soomla.Store
{
}
