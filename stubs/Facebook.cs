// Stand-in for the Facebook SDK: only its namespace, which UIManager.cs imports without calling anything.
namespace Facebook.Unity {
	static class FB {}
}
