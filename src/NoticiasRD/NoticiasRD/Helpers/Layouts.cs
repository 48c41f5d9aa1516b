/*
 * Turns navigation-drawer choices into activity restarts, fetches article and fuel-price lists
 * from a REST API, renders timestamps as Spanish relative-time phrases, and keeps saved articles
 * in a local XML file. Navigation passes state through intent extras: a section name and a
 * newspaper id, with LoadSection carrying the current newspaper id forward. Every navigation
 * branch except the dialog and the fallback starts an activity and then finishes the calling one.
 * AddOfflineArticle and LoadOfflineArticles use the same file in the personal folder, and adding
 * reads the whole list back through LoadOfflineArticles before rewriting it.
 */
using System;
using Android.Views;
using Android.App;
using Android.Content;
using System.Collections.Generic;
using QualaLin.NoticiasRD.BO;
using System.IO;
using System.Xml.Serialization;

namespace NoticiasRD.Helpers
{
    public static class Layouts
    {
        /// <summary>
        /// Fallback base address for both API calls, used only when the NOTICIASRD_API_URL
        /// environment variable is unset.
        /// </summary>
        private const string ApiUrl = "https://news-api.example/";

        /// <summary>
        /// contextView is used only to anchor the Snackbar for unhandled ids; contextActivity both
        /// starts the next activity and is finished afterwards.
        /// </summary>
        public static void LoadMenuSection(int itemID, View contextView, Activity contextActivity)
        {
            Intent intent;
            switch (itemID)
            {
                case Resource.Id.nav_covernews:
                    LoadSection("covernews", contextActivity);
                    break;
                case Resource.Id.nav_sportnews:
                    LoadSection("sportsnews", contextActivity);
                    break;
                case Resource.Id.nav_financialnews:
                    LoadSection("financialnews", contextActivity);
                    break;
                case Resource.Id.nav_entertainmentnews:
                    LoadSection("entertainmentnews", contextActivity);
                    break;
                case Resource.Id.nav_scitechnews:
                    LoadSection("scitechnews", contextActivity);
                    break;
                case Resource.Id.nav_onlinenewspapers:
                    // This branch only shows a picker; the restart happens later, in the
                    // item-click callback, and only if the user picks an entry.
                    var builder = new AlertDialog.Builder(contextActivity);
                    builder.SetItems(Resource.Array.onlineNetspaperNames, (sender, e) =>
                    {
                        string newspaperID;
                        // e.Which is the zero-based index into the onlineNetspaperNames array, so
                        // index 0 and any index above 6 fall to the default id.
                        switch (e.Which)
                        {
                            case 1:
                                newspaperID = "A92AA323-7BC5-4336-82A7-5442BD24DCD5";
                                break;
                            case 2:
                                newspaperID = "64916554-6D1E-46B8-BB8D-B177E2A39154";
                                break;
                            case 3:
                                newspaperID = "AC699201-35C3-4138-9320-42BE88BB895A";
                                break;

                            case 4:
                                newspaperID = "CC413F80-8704-4D39-94FA-D07714A8458E";
                                break;

                            case 5:
                                newspaperID = "129C7ED3-8367-4D2D-B2BB-E6EEE07F60BB";
                                break;

                            case 6:
                                newspaperID = "36E9F4B9-4D51-4CD8-9FF1-B6CFBD866F57";
                                break;

                            default:
                                newspaperID = "00000000-0000-0000-0000-000000000000";
                                break;
                        }
                        // The chosen id is sent without a section extra, unlike LoadSection, which
                        // sends both.
                        intent = new Intent(contextActivity, typeof(MainActivity));
                        intent.PutExtra("com.obvenix.noticiasrd.CurrentNewspaper", newspaperID);
                        contextActivity.StartActivity(intent);
                        contextActivity.Finish();
                    });
                    builder.SetTitle(Resource.String.nav_onlinenewspapers);
                    builder.Show();
                    break;
                case Resource.Id.nav_bestpricefuel:
                    intent = new Intent(contextActivity, typeof(GasActivity));                   
                    contextActivity.StartActivity(intent);
                    contextActivity.Finish();
                    break;
                case Resource.Id.nav_offlinenews:
                    // "offline" is passed as a section name through the same extra key that
                    // LoadSection uses, rather than through a separate key.
                    intent = new Intent(contextActivity, typeof(MainActivity));
                    intent.PutExtra("com.obvenix.noticiasrd.CurrentSection", "offline");
                    contextActivity.StartActivity(intent);
                    contextActivity.Finish();
                    break;
                default:
                    // Any menu id not matched above only shows this message; no navigation happens
                    // and the activity stays open.
                    Android.Support.Design.Widget.Snackbar.Make(contextView, "Item no implementado", Android.Support.Design.Widget.Snackbar.LengthLong).Show();
                    break;
            }
        }

        /// <summary>
        /// Reads the newspaper id from the activity's own launching intent and copies it into the
        /// new one, so switching sections keeps the selected newspaper; if that extra was never
        /// set, null is forwarded.
        /// </summary>
        private static void LoadSection(string sectionName, Activity context)
        {
            string currentNP = context.Intent.GetStringExtra("com.obvenix.noticiasrd.CurrentNewspaper");
            Intent intent = new Intent(context, typeof(MainActivity));
            intent.PutExtra("com.obvenix.noticiasrd.CurrentSection", sectionName);
            intent.PutExtra("com.obvenix.noticiasrd.CurrentNewspaper", currentNP);
            context.StartActivity(intent);
            context.Finish();
        }


        /// <summary>
        /// Builds api/articles/{requestRoute}/{newsPaperID}; for example, requestRoute "sportsnews"
        /// with a null id becomes api/articles/sportsnews/ followed by the fixed default id.
        /// </summary>
        public static List<vw_Articulos> GetNews(string requestRoute, string newsPaperID)
        {
            // Covers the null id that LoadSection can forward when no newspaper was chosen, so the
            // route never has an empty segment.
            if (string.IsNullOrEmpty(newsPaperID))
                newsPaperID = "00000000-0000-0000-0000-000000000000";

            var client = new RestSharp.RestClient(Environment.GetEnvironmentVariable("NOTICIASRD_API_URL") ?? ApiUrl);
            var request = new RestSharp.RestRequest($"api/articles/{requestRoute}/{newsPaperID}", RestSharp.Method.GET);
            var response = client.Execute<List<vw_Articulos>>(request);
            // Completed means a response was received at all; the HTTP status code is not checked
            // here, and null is returned only for transport-level failures such as timeouts or
            // network errors.
            if (response.ResponseStatus == RestSharp.ResponseStatus.Completed)
                return response.Data;
            else
                return null;
        }

        /// <summary>
        /// Same request and null-on-failure pattern as GetNews, but on a fixed route with no
        /// newspaper id.
        /// </summary>
        public static List<ValuacionCombustible> GetGasPrices()
        {
            var client = new RestSharp.RestClient(Environment.GetEnvironmentVariable("NOTICIASRD_API_URL") ?? ApiUrl);
            var request = new RestSharp.RestRequest("api/articles/gasprices/", RestSharp.Method.GET);
            var response = client.Execute<List<ValuacionCombustible>>(request);
            if (response.ResponseStatus == RestSharp.ResponseStatus.Completed)
                return response.Data;
            else
                return null;
        }

        /// <summary>
        /// Thresholds use the absolute difference, and each branch prints a component of the
        /// TimeSpan. Example: a post 3 h 20 min old gives diffSeconds 12000, which passes the
        /// 24-hour check, and diff.Hours 3 gives "hace 3 horas".
        /// </summary>
        public static string RelativeTime(DateTime dt)
        {
            var current = new TimeSpan(DateTime.Now.Ticks);
            var postTime = new TimeSpan(dt.Ticks);
            var diff = current - postTime;
            var diffSeconds = Math.Abs(diff.TotalSeconds);
            if (diffSeconds < 60)
            {
                if (diff.Seconds != 1)
                    return $"hace {diff.Seconds} segundos";
                else
                    return "hace un segundo";
            }

            if (diffSeconds < 2 * 60)
                return "hace un minuto";
            // Differences from 45 up to 120 minutes all read "hace una hora"; for example, 50
            // minutes fails this check and matches the next one.
            if (diffSeconds < 45 * 60)
                return $"hace {diff.Minutes} minutos";
            if (diffSeconds < 2 * 60 * 60)
                return "hace una hora";
            if (diffSeconds < 24 * 3600)
                return $"hace {diff.Hours} horas";
            if (diffSeconds < 48 * 3600)
                return "ayer";
            if (diffSeconds < 30 * 24 * 60 * 60)
                return $"hace {diff.Days} días";
            // Months and years are approximated with 30- and 365-day units. For example, 45 days
            // gives Floor(45/30) = 1, so "hace un mes", and 400 days gives Floor(400/365) = 1, so
            // "hace un año".
            if (diffSeconds < 12 * 30 * 24 * 60 * 60)
            {
                int months = Convert.ToInt32(Math.Floor(diff.Days / 30.0));
                if (months > 1)
                    return $"hace {months} meses";
                else
                    return "hace un mes";
            }
            else
            {
                int years = Convert.ToInt32(Math.Floor(diff.Days / 365.0));
                if (years > 1)
                    return $"hace {years} años";
                else
                    return "hace un año";
            }

        }

        /// <summary>
        /// Appends without checking for duplicates; saving the same article twice stores it twice.
        /// </summary>
        public static void AddOfflineArticle(vw_Articulos articulo)
        {
            string loPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "com.obvenix.noticiasrd.offline.dat");
            var xml = new XmlSerializer(typeof(List<vw_Articulos>));
            List<vw_Articulos> articulos = null;
            if (File.Exists(loPath))
            {
                // The existing list must be read before the delete below, otherwise previously
                // saved articles would be lost.
                articulos = LoadOfflineArticles();
                File.Delete(loPath);
            } else
            {
                articulos = new List<vw_Articulos>();
            }
            
            articulos.Add(articulo);
            // FileMode.Create truncates or creates the file, and the whole list, old entries plus
            // the new one, is written back in one serialization.
            using (var fileStream = File.Open(loPath, FileMode.Create, FileAccess.Write))
            {
                xml.Serialize(fileStream, articulos);
            }
        }


        /// <summary>
        /// Returns an empty list rather than null when nothing has been saved yet, so callers can
        /// iterate the result directly.
        /// </summary>
        public static List<vw_Articulos> LoadOfflineArticles()
        {
            string loPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "com.obvenix.noticiasrd.offline.dat");
            var xml = new XmlSerializer(typeof(List<vw_Articulos>));
            List<vw_Articulos> articulos = null;
            if (File.Exists(loPath))
                using (var fileStream = File.OpenRead(loPath))
                {
                    articulos = (List<vw_Articulos>)xml.Deserialize(fileStream);
                }
            else
            {
                articulos = new List<vw_Articulos>();
            }

            return articulos;
        }
    }
}
