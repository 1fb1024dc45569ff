// Stand-in for the in-app purchase service: nothing is bought here, so ads are never removed. Only a
// test's own call may set Ads_removed.
public static class PurchaseManager {
	public static bool Ads_removed;
}
