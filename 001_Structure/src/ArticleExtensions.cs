/*
 * Saves the lamp geometries with absolute photometry found two and three combi levels below an
 * article's geometry combis through a DBA, and writes each returned ID back onto its lamp.
 */
using System.Collections.Generic;
using System.Linq;
using DBI;

namespace Structure
{
    public static class ArticleExtensions
    {
      public static void DuplicateFakeLamps(this Article article, DBA dba)
      {
        // fakeLamps looks three GeometryCombis levels down and lampGeos two; both keep only
        // LampGeometry entries whose LampData has IsAbsolutePhotometry set.
        List<LampGeometry> fakeLamps = article.GeometryCombis.
                                        Where(gc => gc.GeometryCombis.Count > 0).
                                        SelectMany(gc => gc.GeometryCombis).
                                        SelectMany(gc => gc.GeometryCombis).
                                        SelectMany(gc => gc.Geometries).
                                        OfType<LampGeometry>().
                                        Where(lampGeometry => lampGeometry.LampData != null && lampGeometry.LampData.IsAbsolutePhotometry).ToList();
        
        List<LampGeometry> lampGeos = article.GeometryCombis.
                                        Where(gc => gc.GeometryCombis.Count > 0).
                                        SelectMany(gc => gc.GeometryCombis).
                                        SelectMany(gc => gc.Geometries).
                                        OfType<LampGeometry>().
                                        Where(lampGeometry => lampGeometry.LampData != null && lampGeometry.LampData.IsAbsolutePhotometry).ToList();
        
        // Union merges both lists, dropping duplicates by LampGeometry's equality; each lamp's ID
        // is then replaced by the ID that SaveLamp returns.
        foreach (LampGeometry lampGeo in fakeLamps.Union(lampGeos))
        {
          int newLampID = dba.SaveLamp(lampGeo, true);
          lampGeo.ID = newLampID;
        }
      }
    }
}
