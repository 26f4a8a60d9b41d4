/*
 * Shared mutable static settings giving where to download the suggestion data CSV and the
 * suggestion config, each with a nullable since-time that starts unset.
 */
using System;

namespace Suica.Model.Entities
{
    public static class StationSourceDownloadInfo
    {
        public static DateTime? SuggestDataSince = null;
        public static DateTime? SuggestConfigSince = null;
        public static string UrlSuggestData = @"https://storage.example/resources/master/G_EkimeiKensakuMstK.csv";
        public static string UrlSuggestConfig = @"https://storage.example/resources/kh.applicationMode.config";
    }
}
