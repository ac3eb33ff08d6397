/*
 * Lets implementers be handed a Block through ChangeBlock, answering with a bool.
 */
using DASY.Blocks;

namespace DASY
{
	public interface IDependsOnBlock
	{
		bool ChangeBlock(Block block);
	}
}
