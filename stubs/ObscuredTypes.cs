// Stand-in for the anti-cheat library's namespace that Adunion4Unity.cs names in a using; none of its
// types is used, so the namespace is empty.
namespace CodeStage.AntiCheat.ObscuredTypes {
}
