namespace UnityEngine.Advertisements
{
	/* Outcome of showing an advertisement. */
	public enum ShowResult
	{
		/// <summary>
		/// Failed is zero, so an unset ShowResult reads as Failed.
		/// </summary>
		Failed = 0,
		Skipped = 1,
		Finished = 2
	}
}
