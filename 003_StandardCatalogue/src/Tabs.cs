/*
 * Lists the four catalogue tabs; Search comes first, so it is the default value.
 */
namespace StandardCatalogue
{
  public enum Tabs 
  { 
    Search, 
    Detail, 
    Update,
    Manuf
  }
}
