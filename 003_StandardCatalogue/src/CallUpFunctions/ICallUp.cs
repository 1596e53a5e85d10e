/*
 * Declares one parameterless contract; implementers do all their work in Execute.
 */
namespace StandardCatalogue.CallUpFunctions
{
  public interface ICallUp
  {
    void Execute();
  }
}
