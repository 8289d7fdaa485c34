/*
 * Picks the interface culture at startup and leaves only its dictionary among the application's
 * culture resources. The constructor resets the DefaultCulture setting to en-US and adopts a
 * culture dictionary whose file name minus .xaml equals the system IETF tag.
 * RemoveNonDefaultCulture then drops every other dictionary whose source contains "Culture".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using System.Resources;

namespace BurnInTool.Tool
{
    public class CulturesHelper
    {
        List<CultureInfo> m_oCultureInfoList = new List<CultureInfo>();

        public CulturesHelper(Application oApplication)
        {
            var oSystemCultureInfo = CultureInfo.CurrentCulture.IetfLanguageTag;
            // This resets to en-US on every construction, so a matching dictionary below is the
            // only way another culture gets chosen.
            Properties.Settings.Default.DefaultCulture = new System.Globalization.CultureInfo("en-US");

            List<ResourceDictionary> oResourceDictionaryList = oApplication.Resources.MergedDictionaries.ToList();

            foreach(ResourceDictionary _ResourceDictionary in oResourceDictionaryList)
            {
                try
                {
                    // A dictionary with no Source throws here, and the catch logs it and moves on
                    // to the next one.
                    if (_ResourceDictionary != null && _ResourceDictionary.Source.ToString().Contains("Culture"))
                    {
                        string strFileName = _ResourceDictionary.Source.Segments.Last();

                        if(!String.IsNullOrEmpty(strFileName))
                        {
                            string strCultureInfoString = strFileName.Replace(".xaml", "");
                            // Only an exact tag match counts, ignoring case: a system tag of zh-TW
                            // matches zh-tw.xaml but not zh.xaml.
                            if(oSystemCultureInfo.Equals(strCultureInfoString,StringComparison.InvariantCultureIgnoreCase))
                            {
                                CultureInfo systemCulture = CultureInfo.GetCultureInfo(strCultureInfoString);

                                if(systemCulture!=null)
                                {
                                    Properties.Settings.Default.DefaultCulture = systemCulture;
                                }
                            }
                        }

                    }
                    // Scanning stops once a non-en-US culture is set; if the system is en-US or
                    // nothing matched, every dictionary is visited.
                    if(!Properties.Settings.Default.DefaultCulture.Name.Equals("en-US"))
                    {
                        break;
                    }
                }
                catch(Exception e)
                {
                    Singleton.Tools.DebugView("Error: " + e.Message);
                }
            }

            RemoveNonDefaultCulture(Properties.Settings.Default.DefaultCulture, oApplication);
        }

        // 清除于多余得资源档
        public void RemoveNonDefaultCulture(System.Globalization.CultureInfo oDefaultCulture, Application oApplication)
        {
            // ToList takes a snapshot, so removing from MergedDictionaries inside the loop does
            // not change the sequence being enumerated.
            List<ResourceDictionary> oResourceDictionaryList = oApplication.Resources.MergedDictionaries.ToList();

            foreach (ResourceDictionary _ResourceDictionary in oResourceDictionaryList)
            {
                try
                {
                    // Dictionaries without "Culture" in their source are kept, and for the default
                    // the kept file must be named en-US.xaml.
                    if (_ResourceDictionary != null && _ResourceDictionary.Source.ToString().Contains("Culture") && !_ResourceDictionary.Source.Segments.Last().Equals(oDefaultCulture.ToString() + ".xaml",StringComparison.InvariantCultureIgnoreCase))
                    {
                        oApplication.Resources.MergedDictionaries.Remove(_ResourceDictionary);
                    }
                }
                catch (Exception e)
                {
                    Singleton.Tools.DebugView("Error" + e.Message);
                };
            }
        }
    }
}
