/*
 * Lets a block handle editing itself first, and otherwise opens a dialog chosen by the block's
 * type. After any change, it detaches connection ends that point at parameters the block no longer
 * has, and it asks the parent model to refresh its parameter values.
 */
using System;
using System.Windows.Forms;

using DASY.Blocks;
using DASY.Blocks.InputOutputFiles;
using DASY.Blocks.Sequence;
using DASY.UI.Blocks;
using DASY.UI.Blocks.CAD;
using DASY.UI.Blocks.InputOutputFiles;

namespace DASY
{
    internal static class BlockEditHelper
    {
        public static bool Edit(Block block)
        {
            // The block chooses first: ModelModified counts as changed with no dialog, NotHandled
            // asks for a type-specific form, and any other result leaves the block untouched.
            var result = block.Edit();

            bool update = (result == Block.BlockEditResult.ModelModified);
            if (result == Block.BlockEditResult.NotHandled)
            {
                Form dialog = null;

                // The type checks run in this order and stop at the first match, so a block that
                // matches several types gets the earliest dialog; a block of none of these types
                // gets no dialog, and Edit returns false.
                var relationsBlock = block as RelationsBlock;
                if (relationsBlock != null)
                {
                    dialog = new RelationsBlockDialog(relationsBlock);
                }

                if (dialog == null)
                {
                    var splitterBlock = block as SplitterBlock;
                    if (splitterBlock != null)
                    {
                        dialog = new SplitterBlockDialog(splitterBlock);
                    }
                }

                if (dialog == null)
                {
                    var inputOutputFilesBlock = block as InputOutputFilesBlock;
                    if (inputOutputFilesBlock != null)
                    {
                        dialog = new InputOutputFilesBlockDialog(inputOutputFilesBlock);
                    }
                }

                if (dialog == null)
                {
                    var cadBlock = block as Blocks.CAD.CadBlock;
                    if (cadBlock != null)
                    {
                        dialog = new CadBlockForm(cadBlock);
                    }
                }

                if (dialog == null)
                {
                    var sequenceBlock = block as SequenceBlock;
                    if (sequenceBlock != null)
                    {
                        dialog = new SequenceBlockDialog(sequenceBlock);
                    }
                }

                // Показ диалога для уточнения параметров блока
                if (dialog != null && !dialog.IsDisposed)
                {
                    // A dialog already disposed before showing is skipped; using disposes the form
                    // whichever way it closes, and only OK counts as a change.
                    using (dialog)
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            update = true;
                        }
                    }
                }
            }

            if (update)
            {
                UpdateConnections(block);
                block.ParentModel.UpdateParameterValues();
            }

            return update;
        }

        /// <summary>
        /// Connections themselves are kept: each end is cleared on its own when its block or
        /// parameter is null or the parameter is no longer among the block's parameters. Every
        /// connection in the model is checked, not only those of this block.
        /// </summary>
        private static void UpdateConnections(Block block)
        {
            var model = block.ParentModel;
            if (model == null)
            {
                return;
            }

            foreach (var connection in model.Connections)
            {
                if (
                    connection.BeginBlock == null ||
                    connection.BeginParameter == null ||
                    !connection.BeginBlock.Parameters.Contains(connection.BeginParameter)
                    )
                {
                    connection.SetBegin(null, null);
                }
                if (
                    connection.EndBlock == null ||
                    connection.EndParameter == null ||
                    !connection.EndBlock.Parameters.Contains(connection.EndParameter)
                    )
                {
                    connection.SetEnd(null, null);
                }
            }
        }
    }
}
