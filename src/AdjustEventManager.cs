/*
 * Holds a fixed set of Adjust analytics events for ad activity, grouped by ad kind (banner,
 * interstitial, rewarded) and by stage (request, load, show, tap or click, reward), and sends any
 * of them through one static method. Each event object is created once, when the class is first
 * used, and every caller shares it. Callers pass one of these fields to AdjustAnalysis rather than
 * building their own. Each send re-enables the SDK first.
 */
using System;
using com.adjust.sdk;

public class AdjustEventManager {



	/// <summary>
	/// Each field wraps one event token string. All fields are static and are initialized on first
	/// access to the class, so they already exist before any call to AdjustAnalysis.
	/// </summary>
	public static AdjustEvent banner_tap = new AdjustEvent("EVENT_TOKEN_BANNER_TAP");
	public static AdjustEvent interstitial_tap = new AdjustEvent("EVENT_TOKEN_INTERSTITIAL_TAP");
	public static AdjustEvent video_tap = new AdjustEvent("EVENT_TOKEN_VIDEO_TAP");
	
	public static AdjustEvent banner_show = new AdjustEvent("EVENT_TOKEN_BANNER_SHOW");
	public static AdjustEvent interstitial_show = new AdjustEvent("EVENT_TOKEN_INTERSTITIAL_SHOW");
	public static AdjustEvent video_show = new AdjustEvent("EVENT_TOKEN_VIDEO_SHOW");
	
	public static AdjustEvent banner_x_require = new AdjustEvent("EVENT_TOKEN_BANNER_X_REQUIRE");
	public static AdjustEvent ins_x_require = new AdjustEvent("EVENT_TOKEN_INS_X_REQUIRE");
	public static AdjustEvent rw_x_require = new AdjustEvent("EVENT_TOKEN_RW_X_REQUIRE");
	
	public static AdjustEvent banner_x_loaded = new AdjustEvent("EVENT_TOKEN_BANNER_X_LOADED");
	public static AdjustEvent ins_x_loaded = new AdjustEvent("EVENT_TOKEN_INS_X_LOADED");
	public static AdjustEvent rw_x_loaded = new AdjustEvent("EVENT_TOKEN_RW_X_LOADED");
	
	
	
	/// <summary>
	/// Interstitial slots 1 to 3 and rewarded slots 1 to 6 are separate events. Nothing here maps a
	/// slot number to a field, so the caller picks the field for a given slot.
	/// </summary>
	public static AdjustEvent ins_1_show = new AdjustEvent("EVENT_TOKEN_INS_1_SHOW");
	public static AdjustEvent ins_2_show = new AdjustEvent("EVENT_TOKEN_INS_2_SHOW");
	public static AdjustEvent ins_3_show = new AdjustEvent("EVENT_TOKEN_INS_3_SHOW");
	
	public static AdjustEvent rw_1_show = new AdjustEvent("EVENT_TOKEN_RW_1_SHOW");
	public static AdjustEvent rw_2_show = new AdjustEvent("EVENT_TOKEN_RW_2_SHOW");
	public static AdjustEvent rw_3_show = new AdjustEvent("EVENT_TOKEN_RW_3_SHOW");
	public static AdjustEvent rw_4_show = new AdjustEvent("EVENT_TOKEN_RW_4_SHOW");
	public static AdjustEvent rw_5_show = new AdjustEvent("EVENT_TOKEN_RW_5_SHOW");
	public static AdjustEvent rw_6_show = new AdjustEvent("EVENT_TOKEN_RW_6_SHOW");
	
	
	
	public static AdjustEvent banner_click = new AdjustEvent("EVENT_TOKEN_BANNER_CLICK");
	
	public static AdjustEvent ins_1_click = new AdjustEvent("EVENT_TOKEN_INS_1_CLICK");
	public static AdjustEvent ins_2_click = new AdjustEvent("EVENT_TOKEN_INS_2_CLICK");
	public static AdjustEvent ins_3_click = new AdjustEvent("EVENT_TOKEN_INS_3_CLICK");
	
	public static AdjustEvent rw_1_click = new AdjustEvent("EVENT_TOKEN_RW_1_CLICK");
	public static AdjustEvent rw_2_click = new AdjustEvent("EVENT_TOKEN_RW_2_CLICK");
	public static AdjustEvent rw_3_click = new AdjustEvent("EVENT_TOKEN_RW_3_CLICK");
	public static AdjustEvent rw_4_click = new AdjustEvent("EVENT_TOKEN_RW_4_CLICK");
	public static AdjustEvent rw_5_click = new AdjustEvent("EVENT_TOKEN_RW_5_CLICK");
	public static AdjustEvent rw_6_click = new AdjustEvent("EVENT_TOKEN_RW_6_CLICK");
	
	public static AdjustEvent rw_1_reward = new AdjustEvent("EVENT_TOKEN_RW_1_REWARD");
	public static AdjustEvent rw_2_reward = new AdjustEvent("EVENT_TOKEN_RW_2_REWARD");
	public static AdjustEvent rw_3_reward = new AdjustEvent("EVENT_TOKEN_RW_3_REWARD");
	public static AdjustEvent rw_4_reward = new AdjustEvent("EVENT_TOKEN_RW_4_REWARD");
	public static AdjustEvent rw_5_reward = new AdjustEvent("EVENT_TOKEN_RW_5_REWARD");
	public static AdjustEvent rw_6_reward = new AdjustEvent("EVENT_TOKEN_RW_6_REWARD");



	/// <summary>
	/// With an instantiated AdJust event object you can now track your event.
	/// </summary>
	/// <param name="adEvt">AdJust event object</param>
	public static void AdjustAnalysis(AdjustEvent adEvt)
	{
		// The empty catch swallows any exception from either SDK call. A caller never sees a
		// tracking failure; the event is just not sent.
		try
		{
			// Enabling first stops an earlier setEnabled(false) from suppressing this event. It
			// also leaves the SDK enabled after the call.
			Adjust.setEnabled(true);
			Adjust.trackEvent(adEvt);
		}
		catch (Exception)
		{
		}
	}




}
