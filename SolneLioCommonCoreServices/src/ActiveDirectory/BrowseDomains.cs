namespace SolneLio.Common.CoreServices.ActiveDirectory
{
	/// <summary>
	/// Summary description for BrowseDomains.
	/// </summary>
	public class BrowseDomains
	{
		public BrowseDomains()
		{
		
		}
        
	}


}
