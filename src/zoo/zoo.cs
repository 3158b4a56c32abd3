/*
 * Exposes fixed metadata for the zoo TDR library through static methods: version number, name,
 * checksum string and TDR version text.
 */
using tsf4g_tdr_csharp;

namespace zoo
{
public class zooMacros
{
};

public class MetaLib
{
	public MetaLib ()
	{
	}
	public static int getVersion()
 	{return 1;}

	public static string getName()
	{ return "zoo"; }

	public static string getMd5Sum()
	{ return "deeeeb8d02551225e7e5d5037363d2e8"; }

	public static string getTdrVersion()
	{ return "2.6.2, build at 20121220"; }
};
}
