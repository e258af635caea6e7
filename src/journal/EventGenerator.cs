/*
 * Contract for builders that produce a finished Event through generate.
 */
namespace com.intuit.cg.fs.common.journal
{
    public interface EventGenerator
	{
        Event generate();
	}
}
