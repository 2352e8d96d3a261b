/*
 * Menu whose button logs the fb_mobile_achievement_unlocked app event with a description parameter
 * and sets a status message.
 */
using UnityEngine;

namespace Facebook.Unity.Example
{
    using System.Collections.Generic;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                string levelName = "fb_mobile_achievement_unlocked";
                Dictionary<string, object> m = new Dictionary<string, object>()
                {
                  { "fb_description", "Clicked 'Log AppEvent' button" }
                };

                FB.LogAppEvent(
                  levelName,
                  parameters: m);
                // Adds a log line pointing to the analytics page for the app, built from FB.AppId.
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
