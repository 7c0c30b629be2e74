// Stand-in for the Twitterizer library, which NuGet does not serve here: its namespace alone, as LoginWindow uses none of its types.
namespace Twitterizer { }
