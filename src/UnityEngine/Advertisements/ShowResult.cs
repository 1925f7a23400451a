/*
 * Ad show outcomes; Failed is implicitly zero, so an unset result reads as Failed.
 */
namespace UnityEngine.Advertisements{
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	};
}
