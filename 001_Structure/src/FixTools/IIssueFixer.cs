/*
 * Declares one operation that updates a database given by its file path.
 */
namespace Structure.FixTools
{
	public interface IIssueFixer
	{
		void FixIssue(string pathToDatabaseToUpdate);
	}
}
