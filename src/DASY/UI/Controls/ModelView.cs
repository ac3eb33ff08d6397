/*
 * Implements a scrollable canvas that shows one model at a time as blocks joined by polyline
 * connections, and lets the user select, drag, wire, delete, copy and paste them. A stack of
 * models is kept: the first entry is the root, and the last is the one drawn and edited, so every
 * edit goes through Model. Mouse handlers pick one mode on button down (moving blocks, moving a
 * connection point or segment, or rubber-band selection), update it on move and end it on button
 * up. The modes share the fields movingStartPosition, movingPoints and the selection lists.
 * Geometry and hit tests come from a cached BlockDrawHelper per block, and points pass between
 * window and model space by the scroll offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DASY.Blocks;
using DASY.Connections;
using DASY.Models;
using DASY.Parameters;
using DASY.UI.Blocks;

namespace DASY.UI.Controls
{
	internal sealed class ModelView : Panel
	{
		/// <summary>
		/// A null model leaves the stack empty, so Model returns null and OnPaint draws nothing
		/// until AddModel pushes one.
		/// </summary>
		public ModelView(Model model)
		{
			if (model != null)
				ModelsStack.Add(model);

			// Being selectable with a tab stop lets OnMouseDown call Focus, so arrow and Delete
			// keys reach OnKeyDown.
			SetStyle(ControlStyles.Selectable, true);
			TabStop = true;

			AllowDrop = true;
			BackColor = Color.White;

			// The scrollable extent itself is set on every paint by UpdateSize from the block
			// bounds.
			AutoScroll = true;
			AutoScrollMargin = new Size(20, 20);

			CreateContextMenus();
		}

		public ModelView()
			: this(null)
		{
		}

		public Model Model
		{
			// The top of the stack is the model being edited; it is null while the stack is empty.
			get { return ModelsStack.LastOrDefault(); }
		}

		/// <summary>
		/// Returns the live list, so a caller that adds or removes entries changes what the view
		/// draws without going through AddModel.
		/// </summary>
		public IList<Model> ModelsStack
		{
			get { return modelsStack; }
		}

		public Model RootModel
		{
			// First throws when the stack is empty, unlike Model, which returns null.
			get { return ModelsStack.First(); }
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// The bit is ORed in, so the base class's extended styles are kept and one more is
				// added.
				cp.ExStyle = cp.ExStyle | 0x02000000;
				return cp;
			}
		}

		/// <summary>
		/// The pushed model becomes Model; the whole main form is refreshed, not just this panel.
		/// </summary>
		public void AddModel(Model model)
		{
			ModelsStack.Add(model);
			Program.MainForm.Refresh();
		}

		public void CloseOnTopOfStack()
		{
			// A count of 1 leaves the root in place, so the stack can never be emptied this way.
			if (ModelsStack.Count > 1)
			{
				ModelsStack.Remove(ModelsStack.Last());
				Program.MainForm.Refresh();
			}
		}

		/// <summary>
		/// Stores the selection and a snapshot of every parameter value, so Paste can restore the
		/// values on the new copies. Returns false when nothing was copied.
		/// </summary>
		public bool Copy()
		{
			if (selectedBlocks.Count == 0)
			{
				Helper.Information("Copy", "Select blocks to copy.", false, true);
				return false;
			}

			// Each entry is parameter, owning block and its current value; Paste matches them to
			// the new copies by position.
			List<Tuple<Parameter, Block, double>> parameters = new List<Tuple<Parameter, Block, double>>();
			double parameterValue;
			foreach (Block block in selectedBlocks)
				foreach (Parameter parameter in block.Parameters)
				{
					// One unreadable value aborts the whole copy, and the clipboard keeps its
					// previous content.
					if (Model.TryGetParameterValue(parameter, out parameterValue) == false)
					{
						Global.Error("Copy blocks", String.Format("Cannot get value of parameter '{0}' in block '{1}'", parameter.Name, block.Name), true, true);
						return false;
					}
					parameters.Add(Tuple.Create(parameter, block, parameterValue));
				}
			// The lists hold the original block and connection objects, not copies; Paste makes
			// fresh copies each time, so one copy can be pasted many times.
			Clipboard.Data = new ClipboardData
			{
				Blocks = selectedBlocks.ToList(),
				Connections = selectedConnections.ToList(),
				Parameters = parameters
			};

			// Updates the main form's Copy/Cut/Paste enabled state now that the clipboard has
			// data.
			UpdateCopyCutPaste();
			return true;
		}

		public void Cut()
		{
			if (selectedBlocks.Count == 0)
			{
				Helper.Information("Cut", "Select blocks to cut.", false, true);
				return;
			}

			// Picks the wording for the question, for example "3 blocks" for three selected or
			// "selected block" for one.
			string blocks = selectedBlocks.Count == 1
				? "selected block"
				: selectedBlocks.Count.ToString(CultureInfo.InvariantCulture) + " blocks";
			string text = String.Format("Are you sure you want to cut {0}?", blocks);
			if (!Helper.YesNoQuestion("Cut blocks", text))
				return;

			// Copy must run before DeleteSelected, because the delete clears the selection that
			// Copy reads. A copy that fails leaves the blocks in place.
			if (!Copy())
				return;
			// Silent mode skips DeleteSelected's own question, since the user already confirmed
			// the cut.
			DeleteSelected(true);
		}

		public void DeleteSelected(bool silent = false)
		{
			// With no selection there is nothing to delete and no question is asked.
			if (selectedBlocks.Count == 0)
				return;

			if (!silent)
			{
				string blocks = selectedBlocks.Count == 1
					? "selected block"
					: selectedBlocks.Count.ToString(CultureInfo.InvariantCulture) + " blocks";
				string text = String.Format("Are you sure you want to delete {0}?", blocks);
				if (Helper.YesNoQuestion("Delete blocks", text) == false)
					return;
			}

			// Connections in selectedConnections run between selected blocks and are removed
			// outright.
			foreach (Connection connection in selectedConnections)
				Model.Connections.Remove(connection);
			Connection c;
			foreach (Block block in selectedBlocks)
			{
				Model.Blocks.Remove(block);
				// A left port is treated as a connection's end: if the begin side is already
				// unattached the whole connection goes, otherwise only the end is detached and the
				// line stays, drawn in the error colour.
				foreach (Parameter parameter in block.LeftParameters)
				{
					c = Model.GetConnection(parameter);
					if (c != null)
					{
						if (c.BeginParameter == null)
							Model.Connections.Remove(c);
						else
							c.SetEnd(null, null);
					}
				}
				// A right port is treated as a connection's begin, with the mirror rule: removed
				// if its end is already free, otherwise only its begin is detached.
				foreach (Parameter parameter in block.RightParameters)
				{
					c = Model.GetConnection(parameter);
					if (c != null)
					{
						if (c.EndParameter == null)
							Model.Connections.Remove(c);
						else
							c.SetBegin(null, null);
					}
				}
			}
			// Recomputes parameter values after removal, then clears all three selection lists so
			// nothing refers to the removed blocks.
			Model.UpdateParameterValues();
			Model.Modified = true;
			selectedBlocks.Clear();
			selectedConnections.Clear();
			drawSelectedConnections.Clear();
			Refresh();
		}

		public void DrawToGraphics(Graphics graphics, bool fillBackground = false)
		{
			// The scroll area is painted white only on request; OnPaint passes false and relies on
			// the panel's own background.
			if (fillBackground)
				graphics.FillRectangle(BackgroundBrush, 0, 0, AutoScrollMinSize.Width, AutoScrollMinSize.Height);

			bool hasErrors;
			bool isSelected;
			Point[] points;
			foreach (Connection connection in Model.Connections)
			{
				// A connection with either end unattached counts as an error; red wins over the
				// selection blue, which wins over black.
				hasErrors = connection.BeginParameter == null || connection.BeginBlock == null || connection.EndParameter == null || connection.EndBlock == null;
				isSelected = drawSelectedConnections.Contains(connection);

				// Connection points are in model coordinates and are shifted by the scroll offset
				// before drawing.
				points = connection.Points.Select(p => ModelToWindowCoordinates(p.ToPoint())).ToArray();
				graphics.DrawLines(hasErrors ? ConnectionErrorPen : (isSelected ? ConnectionSelectedPen : ConnectionPen), points);

				ConnectionPoint first = connection.Points.First();
				ConnectionPoint last = connection.Points.Last();

				// Each end gets a small triangle whose tip lies ConnectionCatchDistance beyond the
				// end point, pointing away from the line; reading Points[1] needs at least two
				// points.
				if (connection.Points[1].X >= first.X)
				{
					points = new[]
					{
						ModelToWindowCoordinates(new Point(first.X, first.Y - ConnectionCatchDistance)),
						ModelToWindowCoordinates(new Point(first.X, first.Y + ConnectionCatchDistance)),
						ModelToWindowCoordinates(new Point(first.X - ConnectionCatchDistance, first.Y))
					};
				}
				else
				{
					// When the line leaves the first point to the left, the triangle is drawn on
					// the right, shifted by ConnectionWidth so it clears the line.
					points = new[]
					{
						ModelToWindowCoordinates(new Point(first.X + ConnectionCatchDistance + ConnectionWidth, first.Y)),
						ModelToWindowCoordinates(new Point(first.X + ConnectionWidth, first.Y - ConnectionCatchDistance)),
						ModelToWindowCoordinates(new Point(first.X + ConnectionWidth, first.Y + ConnectionCatchDistance))
					};
				}
				graphics.FillPolygon(hasErrors ? ConnectionErrorBrush : (isSelected ? ConnectionSelectedBrush : ConnectionBrush), points);

				// The end marker uses the second-to-last point to tell which way the last segment
				// runs, with the same two shapes as the begin marker.
				if (connection.Points[connection.Points.Count - 2].X <= last.X)
				{
					points = new[]
					{
						ModelToWindowCoordinates(new Point(last.X + ConnectionCatchDistance + ConnectionWidth, last.Y)),
						ModelToWindowCoordinates(new Point(last.X + ConnectionWidth, last.Y - ConnectionCatchDistance)),
						ModelToWindowCoordinates(new Point(last.X + ConnectionWidth, last.Y + ConnectionCatchDistance))
					};
				}
				else
				{
					points = new[]
					{
						ModelToWindowCoordinates(new Point(last.X, last.Y - ConnectionCatchDistance)),
						ModelToWindowCoordinates(new Point(last.X, last.Y + ConnectionCatchDistance)),
						ModelToWindowCoordinates(new Point(last.X - ConnectionCatchDistance, last.Y))
					};
				}
				graphics.FillPolygon(hasErrors ? ConnectionErrorBrush : (isSelected ? ConnectionSelectedBrush : ConnectionBrush), points);
			}

			// Blocks are drawn after connections so block bodies cover any lines passing beneath
			// them.
			foreach (Block block in Model.Blocks)
				GetBlockDrawHelper(block).DrawBlock(graphics, selectedBlocks.Contains(block));

			if (selectingBlocks)
			{
				// A rectangle dragged up or left has negative size; for example X 100 with Width
				// -40 gives left 60 and width 40.
				int l = selectingBlocksRect.Width > 0 ? selectingBlocksRect.X : selectingBlocksRect.X + selectingBlocksRect.Width;
				int t = selectingBlocksRect.Height > 0 ? selectingBlocksRect.Y : selectingBlocksRect.Y + selectingBlocksRect.Height;
				Point p = ModelToWindowCoordinates(new Point(l, t));
				int w = Math.Abs(selectingBlocksRect.Width);
				int h = Math.Abs(selectingBlocksRect.Height);
				graphics.DrawRectangle(SelectingBlocksPen, p.X, p.Y, w, h);
				graphics.FillRectangle(SelectingBlocksBrush, p.X, p.Y, w, h);
			}
		}

		public BlockDrawHelper GetBlockDrawHelper(Block block)
		{
			BlockDrawHelper blockDrawHelper;
			// Helpers are created on first use and cached per block, so later calls reuse the same
			// helper and its computed sizes.
			if (blockDrawHelpers.TryGetValue(block, out blockDrawHelper) == false)
			{
				blockDrawHelper = new BlockDrawHelper(block, this);
				blockDrawHelpers.Add(block, blockDrawHelper);
			}
			return blockDrawHelper;
		}

		public Size MeasureString(string str, Font font, float factor, Graphics graphics)
		{
			// Each space is measured as an underscore, so spaces count toward the width; the
			// result is scaled by factor and truncated, for example 10.7 times 1.5 gives 16.
			SizeF size = graphics.MeasureString(str.Replace(' ', '_'), font, 0, StringFormat.GenericTypographic);
			size.Width *= factor;
			size.Height *= factor;
			return size.ToSize();
		}

		public Point ModelToWindowCoordinates(Point point)
		{
			// AutoScrollPosition is zero or negative when scrolled; model x 300 with the view
			// scrolled 100 right gives window x 200.
			return new Point(point.X + AutoScrollPosition.X, point.Y + AutoScrollPosition.Y);
		}

		public void Paste()
		{
			// Negative cursor coordinates are clamped to 0; a cursor past the right or bottom edge
			// pastes nothing.
			Point location = PointToClient(Cursor.Position);
			if (location.X < 0 || location.Y < 0)
				location = new Point(Math.Max(location.X, 0), Math.Max(location.Y, 0));
			if (location.X < 0 || location.Y < 0 || location.X > Width || location.Y > Height)
				return;

			ClipboardData data = Clipboard.Data;
			if (data == null)
				return;

			// Fresh copies are made on every paste, so repeated pastes give independent blocks.
			List<Block> blocks = data.Blocks.Select(b => b.Copy()).ToList();
			List<Connection> connections = new List<Connection>();

			Dictionary<Parameter, Constant> substitutedConstants = null;
			// Constants need handling only when the source blocks belong to another model, judged
			// by the first copied block.
			if (data.Blocks.First().ParentModel != Model)
			{
				substitutedConstants = blocks.Select(b => b.LeftParameters.Where(p => p.Constant != null))
					.Concat(blocks.Select(b => b.RightParameters.Where(p => p.Constant != null)))
					.SelectMany(p => p).ToDictionary(p => p, p => p.Constant);
				if (substitutedConstants.Any())
				{
					DialogResult dialogResult = Helper.YesNoCancelQuestion("Copy constants",
						"There are some constants assigned to copied block(s). Do you want to reassign existing constants and copy new ones?\n\nYes:\tAssign existing constants and copy new ones.\nNo:\tSubstitute constants with their values.\nCancel:\tCancel copying.");
					switch (dialogResult)
					{
						case DialogResult.Yes:
							foreach (KeyValuePair<Parameter, Constant> pair in substitutedConstants)
							{
								// Yes reuses a constant of this model with the same UID, compared
								// ignoring case, or clones the source constant and adds it.
								Constant constant = Model.Constants.FirstOrDefault(c => String.Compare(c.UID, pair.Value.UID, StringComparison.OrdinalIgnoreCase) == 0);
								if (constant == null)
								{
									constant = (Constant)pair.Value.Clone();
									Model.Constants.Add(constant);
								}
								pair.Key.Constant = constant;
							}
							// Clearing the map means the later substitution step has nothing to do
							// after a Yes answer.
							substitutedConstants.Clear();
							break;
						// No keeps the map, so after the blocks are added each parameter gets its
						// constant's value and loses the constant.
						case DialogResult.No:
							break;
						// Cancel returns before anything is added to the model.
						default:
							return;
					}
				}
			}

			foreach (Connection connection in data.Connections)
			{
				Connection connectionCopy = new Connection();
				if (connection.BeginBlock != null)
				{
					// A connection end is mapped to the same block index and parameter index on
					// the copies; an end on a block that was not copied stays unattached.
					int i = data.Blocks.IndexOf(connection.BeginBlock);
					if (i != -1)
					{
						int j = data.Blocks[i].Parameters.IndexOf(connection.BeginParameter);
						if (j != -1)
							connectionCopy.SetBegin(blocks[i].Parameters[j], blocks[i]);
					}
				}
				if (connection.EndBlock != null)
				{
					int i = data.Blocks.IndexOf(connection.EndBlock);
					if (i != -1)
					{
						int j = data.Blocks[i].Parameters.IndexOf(connection.EndParameter);
						if (j != -1)
							connectionCopy.SetEnd(blocks[i].Parameters[j], blocks[i]);
					}
				}
				// Points are cloned so moving the pasted connection leaves the source one
				// untouched.
				IEnumerable<ConnectionPoint> connectionPointsCopy = connection.Points.Select(p => (ConnectionPoint)p.Clone());
				foreach (ConnectionPoint connectionPoint in connectionPointsCopy)
				{
					connectionCopy.Points.Add(connectionPoint);
				}
				connections.Add(connectionCopy);
			}

			// The top-left block corner lands at the cursor: cursor (100,50) with blocks starting
			// at (20,10) gives window offset (80,40), turned into model space by the scroll
			// offset.
			int minX = blocks.Select(b => b.Location.X).Min();
			int minY = blocks.Select(b => b.Location.Y).Min();
			int offsetX = location.X - minX;
			int offsetY = location.Y - minY;
			Point offsetModel = WindowToModelCoordinates(new Point(offsetX, offsetY));

			foreach (Block block in blocks)
			{
				block.Location = new Point(block.Location.X + offsetModel.X, block.Location.Y + offsetModel.Y);
				// Each copy is given this view's model as its parent.
				block.ParentModel = Model;
			}

			foreach (Connection connection in connections)
			{
				foreach (ConnectionPoint point in connection.Points)
				{
					point.Offset(offsetModel.X, offsetModel.Y);
				}
			}

			foreach (Block block in blocks)
				Model.Blocks.Add(block);
			foreach (Connection connection in connections)
				Model.Connections.Add(connection);

			// Entries remain only when the user answered No.
			if (substitutedConstants != null && substitutedConstants.Any())
			{
				foreach (KeyValuePair<Parameter, Constant> pair in substitutedConstants)
				{
					// This runs after the blocks are in Model, since setting a value needs the
					// parameter to belong to it. A failure keeps that parameter's constant and
					// the paste goes on.
					if (Model.TrySetParameterValue(pair.Key, pair.Value.Value) == false)
						continue;
					pair.Key.Constant = null;
				}
			}

			// Restores the values snapshotted at copy time onto the copies, matching blocks and
			// parameters by position; unmatched entries give a warning and are skipped.
			foreach (Tuple<Parameter, Block, double> tuple in data.Parameters)
			{
				int blockIndex = data.Blocks.IndexOf(tuple.Item2);
				if (blockIndex == -1)
				{
					Global.Warning(String.Empty, String.Format("Cannot restore paramter value: cannot find block '{0}'", tuple.Item2.Name), true, false);
					continue;
				}
				int parameterIndex = tuple.Item2.Parameters.IndexOf(tuple.Item1);
				if (parameterIndex == -1)
				{
					string message = String.Format("Cannot restore paramter value: cannot find parameter '{0}' in block {1}", tuple.Item1.Name, tuple.Item2.Name);
					Global.Warning(String.Empty, message, true, false);
					continue;
				}
				Parameter parameter = blocks[blockIndex].Parameters[parameterIndex];
				// A failed set is ignored and the parameter keeps the value its copy came with.
				Model.TrySetParameterValue(parameter, tuple.Item3);
			}

			Model.Modified = true;
			Refresh();
		}

		public void UpdateConnections(Block block)
		{
			// Only shown ports are visited; each attached connection has its matching end point
			// moved to the port's current position.
			IEnumerable<Parameter> parameters = block.LeftParametersToShow.Concat(block.RightParametersToShow);
			foreach (Parameter parameter in parameters)
			{
				Connection connection = Model.GetConnection(parameter);
				if (connection != null)
				{
					// The block at the connection's other end; when it is selected too, the
					// connection is left alone here, and MoveBlocks shifts all its points when it
					// is in selectedConnections.
					Block otherBlock = connection.BeginParameter != parameter ? GetBlock(connection.BeginParameter) : GetBlock(connection.EndParameter);
					if (selectedBlocks.Contains(otherBlock))
						continue;
					Point point = GetBlockDrawHelper(block).GetPortPosition(parameter);
					if (connection.BeginParameter == parameter)
					{
						connection.Points.First().X = point.X;
						connection.Points.First().Y = point.Y;
					}
					else
					{
						connection.Points.Last().X = point.X;
						connection.Points.Last().Y = point.Y;
					}
					// Refresh and Merge run after the end point moves so the polyline's inner
					// points follow the new end.
					connection.Refresh();
					connection.Merge();
				}
			}
		}

		public void UpdateFullPaths(IList<Block> blocks, bool silent = false)
		{
			// A null or empty list falls back to the current selection.
			if (blocks == null || blocks.Any() == false)
				blocks = selectedBlocks.ToArray();

			List<BaseFile> notFoundFiles = new List<BaseFile>();
			foreach (Block block in blocks)
			{
				IList<BaseFile> list = block.CheckFullPaths();
				if (list != null)
					notFoundFiles.AddRange(list);
			}

			if (notFoundFiles.Any() == false)
			{
				if (!silent)
					Helper.Information("Nothing to update", "There are no paths requiring an update.");
				return;
			}

			// The first round searches only the model's working directory without asking for
			// folders; later rounds ask for a directory list and stop on anything but OK.
			using (DirectoriesListDialog dlg = new DirectoriesListDialog())
			{
				bool workingDirectorySearched = false;
				while (notFoundFiles.Count > 0)
				{
					// The loop runs until every file is found, or the user answers No or cancels
					// the dialog.
					string text = String.Format("Following files were not found:\n\n{0}\n\nThis does not necessary mean that something is wrong. It is possible that these files will be automatically generated during computation. Do you want to relocate these files? First working directory will be chacked, then" +
						"you'll have to specify a list of directories to search for missing files.",
						notFoundFiles.Select(f => f.FullPath).Aggregate((w, n) => w + "\n" + n));

					if (Helper.YesNoQuestion("Some files were not found", text) == false)
						return;
					List<String> directories;
					if (!workingDirectorySearched)
					{
						directories = new List<string> { Model.WorkingDirectory.GetFullPath() };
						workingDirectorySearched = true;
					}
					else
					{
						if (dlg.ShowDialog() != DialogResult.OK)
							return;
						directories = dlg.GetDirectoriesList().ToList();
					}

					// Files are matched by file name alone; the first directory holding that name
					// wins and sets the file's new full path.
					List<BaseFile> stillNotFoundFiles = new List<BaseFile>(notFoundFiles);
					foreach (BaseFile file in notFoundFiles)
					{

						string name = Path.GetFileName(file.FullPath);
						if (name == null)
						{
							Helper.Error("Wrong file name", file.FullPath);
							continue;
						}

						foreach (string directory in directories)
						{
							string path = Path.Combine(directory, name);
							if (File.Exists(path))
							{
								file.FullPath = path;
								stillNotFoundFiles.Remove(file);
								break;
							}
						}
					}

					Model.Modified = true;
					// The files found this round: those in the old list but not in the new one.
					List<BaseFile> notFoundFilesUpdated = notFoundFiles.Where(f => stillNotFoundFiles.Contains(f) == false).ToList();
					notFoundFiles = stillNotFoundFiles;

					// Aggregate needs a non-empty list, so an empty one is shown as "no files".
					string updatedFilesList = notFoundFilesUpdated.Count > 0 ? notFoundFilesUpdated.Select(f => f.FullPath).Aggregate((w, n) => w + "\n" + n) : "no files";
					string notFoundFilesList = stillNotFoundFiles.Count > 0 ? stillNotFoundFiles.Select(f => f.FullPath).Aggregate((w, n) => w + "\n" + n) : "no files";

					text = stillNotFoundFiles.Count == 0
						? "Paths for all files were succesfully updated."
						: String.Format("Paths for following files were succesfully updated:\n\n{0}\n\n\nFollowing files were not found in specified directories:\n\n{1}", updatedFilesList, notFoundFilesList);
					Helper.Information("Paths update", text);
				}
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Arrow keys are declared input keys so OnKeyDown gets them instead of the focus
			// moving to another control.
			switch (keyData)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return true;
				default:
					return base.IsInputKey(keyData);
			}
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(BlockDragDropData)))
			{
				BlockDragDropData data = (BlockDragDropData)drgevent.Data.GetData(typeof(BlockDragDropData));
				// Only blocks dragged from the library are accepted; a factory failure or
				// exception becomes a null block and an error message.
				if (data != null && data.Type == DragDropType.BlockFromLibrary)
				{
					Block block;
					try
					{
						block = Block.CreateFromType(data.Data as Type);
					}
					catch
					{
						block = null;
					}
					if (block == null)
					{
						Global.Error("Create block", "Cannot create block.");
						return;
					}

					Model.Blocks.Add(block);
					Model.Modified = true;

					// The helper is sized before placement because Size is needed to centre the
					// block.
					block.ParentModel = Model;

					BlockDrawHelper blockDrawHelper = GetBlockDrawHelper(block);
					using (Graphics graphics = CreateGraphics())
						blockDrawHelper.UpdateSize(graphics);

					Point point = WindowToModelCoordinates(new Point(drgevent.X, drgevent.Y));
					point = PointToClient(point);
					// Shifts by half the size so the drop point becomes the block's centre.
					point.Offset(-block.Size.Width / 2, -block.Size.Height / 2);
					block.Location = point;

					Refresh();
					Model.Modified = true;
				}
			}
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			if (drgevent.Data.GetDataPresent(typeof(BlockDragDropData)))
			{
				BlockDragDropData data = (BlockDragDropData)drgevent.Data.GetData(typeof(BlockDragDropData));
				if (data != null && data.Type == DragDropType.BlockFromLibrary)
				{
					// Without this effect the drop is refused and OnDragDrop is not raised.
					drgevent.Effect = DragDropEffects.Copy;
				}
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			// Repaints on focus gain and loss so the view can reflect its focus state.
			Invalidate();
			base.OnEnter(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Every key, Delete included, is ignored while nothing is selected.
			if (selectedBlocks.Count == 0)
				return;

			switch (e.KeyCode)
			{
				case Keys.Up:
					// Setting the start to the origin makes the move delta equal to the key's
					// direction, one pixel; StopMovingBlocks then snaps attached connection ends
					// to the new port positions.
					movingStartPosition = new Point(0, 0);
					MoveBlocks(new Point(0, -1));
					StopMovingBlocks();
					Refresh();
					break;
				case Keys.Down:
					movingStartPosition = new Point(0, 0);
					MoveBlocks(new Point(0, 1));
					StopMovingBlocks();
					Refresh();
					break;
				case Keys.Left:
					movingStartPosition = new Point(0, 0);
					MoveBlocks(new Point(-1, 0));
					StopMovingBlocks();
					Refresh();
					break;
				case Keys.Right:
					movingStartPosition = new Point(0, 0);
					MoveBlocks(new Point(1, 0));
					StopMovingBlocks();
					Refresh();
					break;
				case Keys.Delete:
					DeleteSelected();
					break;
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			Invalidate();
			base.OnLeave(e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			// Right-click only; OnMouseDown has already run for this click and may have changed
			// the selection.
			Point modelPosition = WindowToModelCoordinates(new Point(e.X, e.Y));
			if (e.Button == MouseButtons.Right)
			{
				Block block = GetBlock(modelPosition);
				// Right-clicking outside the selection, empty space included, drops it; a block
				// under the cursor then becomes the only selection.
				if (selectedBlocks.Count > 0 && !selectedBlocks.Contains(block))
					selectedBlocks.Clear();
				if (selectedBlocks.Count == 0 && block != null)
				{
					selectedBlocks.Add(block);
					UpdateDrawSelectedConnections();
					Refresh();
				}
				// One selected block shows the single-block menu, several the multi-block menu;
				// the connection and paste menus are reached only with no selection.
				if (selectedBlocks.Count == 1)
				{
					UpdateDrawSelectedConnections();
					Refresh();
					blockMenu.Show(this, e.Location);
					return;
				}
				if (selectedBlocks.Count > 1)
				{
					UpdateDrawSelectedConnections();
					Refresh();
					blocksMenu.Show(this, e.Location);
					return;
				}
				// A hit on a connection stores it in activeConnection for the menu's delete item
				// and highlights it.
				ConnectionPoint[] pts;
				if (GetConnectionAndPoints(modelPosition.X, modelPosition.Y, out activeConnection, out pts))
				{
					drawSelectedConnections.Add(activeConnection);
					Refresh();
					connectionMenu.Show(this, e.Location);
					return;
				}

				// Paste is the only item, enabled only when clipboard data exists.
				bool dataPresent = Clipboard.HasData;
				contextMenu.MenuItems[0].Enabled = dataPresent;
				contextMenu.Show(this, e.Location);
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// With no selection the block under the cursor is selected first, so double-click
				// opens the editor for it.
				if (selectedBlocks.Count == 0)
				{
					Block block = GetBlock(WindowToModelCoordinates(e.Location));
					if (block != null)
					{
						selectedBlocks.Add(block);
						Refresh();
					}
				}

				if (selectedBlocks.Count == 1)
					EditBlock();
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Any click drops the connection highlight.
			drawSelectedConnections.Clear();

			Point modelPosition = WindowToModelCoordinates(e.Location);
			bool controlIsPressed = (Control.ModifierKeys & Keys.Control) == Keys.Control;
			Focus();

			Block block = GetBlock(modelPosition);
			List<Block> prevSelectedBlocks = new List<Block>(selectedBlocks);
			List<Connection> prevSelectedConnections = new List<Connection>(selectedConnections);
			bool newBlockIsSelected = block != null;

			// Missing the block body clears the selection, then searches again including the port
			// area, so a port sticking out of a block is still found.
			if (block == null)
			{
				movingBlocks = false;
				selectedBlocks.Clear();
				selectedConnections.Clear();
				drawSelectedConnections.Clear();
				block = GetBlock(modelPosition, true);
			}

			if (e.Button == MouseButtons.Left)
			{
				// Left button always starts from an empty selection; StartMovingBlocks may restore
				// the previous one.
				movingBlocks = false;
				selectedBlocks.Clear();
				selectedConnections.Clear();
				drawSelectedConnections.Clear();

				if (block != null)
				{
					BlockDrawHelper blockDrawHelper = GetBlockDrawHelper(block);
					// Right ports are tested before left ports; a port hit starts dragging or
					// creating a connection instead of moving the block.
					int index = blockDrawHelper.GetRightParameterIndex(modelPosition, InnerPadding);
					if (index != -1)
					{
						StartMovingPort(block, index, false, controlIsPressed, e.Location);
						return;
					}
					index = blockDrawHelper.GetLeftParameterIndex(modelPosition, InnerPadding);
					if (index != -1)
					{
						StartMovingPort(block, index, true, controlIsPressed, e.Location);
						return;
					}
					// Only a hit on the block body without Ctrl starts a move; Ctrl on a body, or
					// a hit found only through the port area, leaves nothing selected.
					if (!controlIsPressed && newBlockIsSelected)
						StartMovingBlocks(block, prevSelectedBlocks, prevSelectedConnections, e.Location);
					return;
				}

				// Ctrl in empty space does nothing, so no connection drag or rubber band starts.
				if (controlIsPressed)
					return;
				// A connection hit takes priority over rubber-band selection.
				if (GetConnectionAndPoints(modelPosition.X, modelPosition.Y, out movingConnection, out movingPoints))
				{
					StartMovingConnection(e.Location);
					return;
				}
				// No Refresh here follows the early returns above, but this path falls through to
				// the Refresh below.
				StartSelectingBlocks(e.Location);
			}

			Refresh();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Only one mode applies per move, in this order; with none active no scrolling or
				// repaint happens.
				if (movingBlocks && selectedBlocks.Count > 0)
					MoveBlocks(e.Location);
				else if (movingConnection != null && movingPoints != null)
					MoveConnection(e.Location);
				else if (selectingBlocks)
					ChangeBlockSelection(e.Location);
				else
					return;
				// Dragging past the panel edge scrolls by up to InnerPadding per mouse move.
				ScrollIfNeeded();
				Refresh();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (movingBlocks && selectedBlocks.Count > 0)
					StopMovingBlocks();
				else if (movingConnection != null)
					StopMovingConnection(e.Location);
				else if (selectingBlocks)
					StopSelectingBlocks();
				// All mode flags are reset on every left release, whatever mode was active.
				movingBlocks = false;
				selectingBlocks = false;
				movingConnection = null;
				movingPoints = null;
				Refresh();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (Model == null)
				return;

			// RenameBlock sets updating so no paint happens while the block is resized and moved.
			if (updating)
				return;

			// The scroll extent is recomputed before drawing so it covers blocks moved since the
			// last paint.
			UpdateSize();
			Graphics graphics = CreateGraphics();
			DrawToGraphics(graphics, false);
			graphics.Dispose();

			// The copy/paste state is not refreshed mid-drag.
			if (!selectingBlocks && !movingBlocks)
				UpdateCopyCutPaste();
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			// Update paints any invalidated area at once, so the view is redrawn during the
			// resize.
			Update();
		}

		private bool[] CanMoveBlocks(Point location)
		{
			// Returns one flag per axis, X then Y; an axis is blocked when any selected block
			// would get a negative coordinate on it.
			var coordinates = selectedBlocks.Select(block =>
				new { newX = block.Location.X + (location.X - movingStartPosition.X), newY = block.Location.Y + (location.Y - movingStartPosition.Y) }).ToList();
			return new[]
			{
				coordinates.All(b => b.newX >= 0),
				coordinates.All(b => b.newY >= 0)
			};
		}

		private void ChangeBlockSelection(Point location)
		{
			Point locationModel = WindowToModelCoordinates(location);
			// A cursor at or left of model x 0 pins the edge at 0; from X 50 that gives width -50,
			// spanning 0 to 50.
			selectingBlocksRect.Width = locationModel.X > 0 ? locationModel.X - selectingBlocksRect.X : -selectingBlocksRect.X;
			selectingBlocksRect.Height = locationModel.Y > 0 ? locationModel.Y - selectingBlocksRect.Y : -selectingBlocksRect.Y;
		}

		private void CreateContextMenus()
		{
			// Each menu item calls the same methods as the keyboard and main form actions; the
			// block menu's first item is the default.
			MenuItem deleteConnectionItem = new MenuItem("Delete connection", (sender, args) => DeleteConnection());
			connectionMenu = new ContextMenu();
			connectionMenu.MenuItems.Add(deleteConnectionItem);

			MenuItem blockEditItem = new MenuItem("Edit block", (sender, args) => EditBlock()) { DefaultItem = true };
			MenuItem blockRenameItem = new MenuItem("Rename block", (sender, args) => RenameBlock());
			MenuItem blockDeleteItem = new MenuItem("Delete block", (sender, args) => DeleteSelected());
			MenuItem blockCopyItem = new MenuItem("Copy", (sender, args) => Copy());
			MenuItem blockCutItem = new MenuItem("Cut", (sender, args) => Cut());
			MenuItem blockUpdatePathsItem = new MenuItem("Update Full Paths", (sender, args) => UpdateFullPaths(null));
			blockMenu = new ContextMenu();
			blockMenu.MenuItems.Add(blockEditItem);
			blockMenu.MenuItems.Add(blockRenameItem);
			blockMenu.MenuItems.Add(blockDeleteItem);
			blockMenu.MenuItems.Add("-");
			blockMenu.MenuItems.Add(blockCopyItem);
			blockMenu.MenuItems.Add(blockCutItem);
			blockMenu.MenuItems.Add("-");
			blockMenu.MenuItems.Add(blockUpdatePathsItem);

			MenuItem blocksDeleteItem = new MenuItem("Delete blocks", (sender, args) => DeleteSelected());
			MenuItem blocksCopyItem = new MenuItem("Copy", (sender, args) => Copy());
			MenuItem blocksCutItem = new MenuItem("Cut", (sender, args) => Cut());
			blocksMenu = new ContextMenu();
			blocksMenu.MenuItems.Add(blocksDeleteItem);
			blocksMenu.MenuItems.Add("-");
			blocksMenu.MenuItems.Add(blocksCopyItem);
			blocksMenu.MenuItems.Add(blocksCutItem);

			MenuItem pasteItem = new MenuItem("Paste", (sender, args) => Paste());
			contextMenu = new ContextMenu();
			contextMenu.MenuItems.Add(pasteItem);
		}

		private void CreateSubmodel()
		{
		}

		private void DeleteConnection()
		{
			// activeConnection is set by a right-click hit in OnMouseClick; without one nothing
			// happens.
			if (activeConnection == null)
				return;
			Model.Connections.Remove(activeConnection);
			Model.Modified = true;
			activeConnection = null;
			Refresh();
		}

		private void EditBlock()
		{
			if (selectedBlocks.Count != 1)
				return;
			Block block = selectedBlocks[0];
			// Only a confirmed edit marks the block's own parent model modified and refreshes the
			// main form.
			if (BlockEditHelper.Edit(block))
			{
				block.ParentModel.Modified = true;
				Program.MainForm.Refresh();
			}
		}

		private Block GetBlock(Point point, bool withPorts = false)
		{
			// The default tests only the block body; withPorts also counts the area covered by
			// ports. The first matching block in model order wins.
			if (withPorts == false)
				return Model.Blocks.FirstOrDefault(block => GetBlockDrawHelper(block).RectangleInModel.Contains(point));
			return Model.Blocks.FirstOrDefault(block => GetBlockDrawHelper(block).RectangleWithPorts.Contains(point));
		}

		private Block GetBlock(Parameter parameter)
		{
			// Finds the block owning a parameter on either side, or null when none does.
			return Model.Blocks.FirstOrDefault(b => b.LeftParameters.Contains(parameter) || b.RightParameters.Contains(parameter));
		}

		private bool GetConnectionAndPoints(int x, int y, out Connection connection, out ConnectionPoint[] points)
		{
			connection = null;
			points = null;

			foreach (Connection conn in Model.Connections)
			{
				// First pass: a free connection end within ConnectionCatchDistance wins over any
				// segment, so the end can be dragged onto a port.
				if (conn.BeginParameter == null)
				{
					ConnectionPoint first = conn.Points.First();
					if (Math.Sqrt((first.X - x) * (first.X - x) + (first.Y - y) * (first.Y - y)) <= ConnectionCatchDistance)
					{
						connection = conn;
						points = new[] { first };
						return true;
					}
				}
				if (conn.EndParameter == null)
				{
					ConnectionPoint last = conn.Points.Last();
					if (Math.Sqrt((last.X - x) * (last.X - x) + (last.Y - y) * (last.Y - y)) <= ConnectionCatchDistance)
					{
						connection = conn;
						points = new[] { last };
						return true;
					}
				}
			}

			// Second pass: distance from the point to each segment's line by the law of cosines,
			// d1 and d2 to the ends and d the segment length.
			foreach (Connection conn in Model.Connections)
			{
				for (int i = 0; i < conn.Points.Count - 1; i++)
				{
					ConnectionPoint pt1 = conn.Points[i];
					ConnectionPoint pt2 = conn.Points[i + 1];
					double d1 = Math.Sqrt((x - pt1.X) * (x - pt1.X) + (y - pt1.Y) * (y - pt1.Y));
					double d2 = Math.Sqrt((x - pt2.X) * (x - pt2.X) + (y - pt2.Y) * (y - pt2.Y));
					double d =  Math.Sqrt((pt1.X - pt2.X) * (pt1.X - pt2.X) + (pt1.Y - pt2.Y) * (pt1.Y - pt2.Y));
					// Example: segment (0,0)-(0,100) and click (3,40) give d1 about 40.1, d2 about
					// 60.1, d 100, projection 60 and h 3, so it hits.
					double h = Math.Sqrt(d2 * d2 - ((d2 * d2 + d * d - d1 * d1) / (2 * d)) * ((d2 * d2 + d * d - d1 * d1) / (2 * d)));

					// Only vertical or horizontal segments can match, and the point must lie
					// within the segment's span along it.
					if (h <= ConnectionCatchDistance && ((pt1.X == pt2.X && y >= Math.Min(pt1.Y, pt2.Y) && y <= Math.Max(pt1.Y, pt2.Y)) || (pt1.Y == pt2.Y && x >= Math.Min(pt1.X, pt2.X) && x <= Math.Max(pt1.X, pt2.X))))
					{
						connection = conn;
						points = new[] { pt1, pt2 };
						return true;
					}
				}
			}

			return false;
		}

		private void MoveBlocks(Point location)
		{
			// An axis that would push a block below 0 is frozen while the other still moves; a
			// block at x 3 dragged 5 left keeps x and still moves on y.
			bool[] canMove = CanMoveBlocks(location);
			if (canMove.Any(b => b))
			{
				Model.Modified = true;
				foreach (Block block in selectedBlocks)
				{
					int newX = canMove[0] ? block.Location.X + (location.X - movingStartPosition.X) : block.Location.X;
					int newY = canMove[1] ? block.Location.Y + (location.Y - movingStartPosition.Y) : block.Location.Y;
					block.Location = new Point(Math.Max(0, newX), Math.Max(0, newY));
				}
				foreach (Connection conn in selectedConnections)
				{
					foreach (ConnectionPoint pt in conn.Points)
					{
						int newX = canMove[0] ? pt.X + (location.X - movingStartPosition.X) : pt.X;
						int newY = canMove[1] ? pt.Y + (location.Y - movingStartPosition.Y) : pt.Y;
						pt.X = Math.Max(0, newX);
						pt.Y = Math.Max(0, newY);
					}
				}
				// The start point advances only when something moved, so a fully blocked drag
				// builds up its delta.
				movingStartPosition = location;
				Refresh();
			}
		}

		private void MoveConnection(Point location)
		{
			Point locationModel = WindowToModelCoordinates(location);
			// A single end point moves by the window-space delta; a segment is set to the cursor's
			// model position across its axis.
			if (movingPoints.Length == 1)
			{
				movingPoints[0].X += location.X - movingStartPosition.X;
				movingPoints[0].Y += location.Y - movingStartPosition.Y;
				movingStartPosition = location;
			}
			else
			{
				ConnectionPoint pt1 = movingPoints[0];
				ConnectionPoint pt2 = movingPoints[1];
				// A vertical segment moves sideways only, a horizontal one up or down only, so the
				// line stays orthogonal.
				if (pt1.X == pt2.X)
				{
					pt1.X = locationModel.X;
					pt2.X = locationModel.X;
				}
				else
				{
					pt1.Y = locationModel.Y;
					pt2.Y = locationModel.Y;
				}
			}
			Model.Modified = true;
			movingConnection.Refresh();
		}

		private void RenameBlock()
		{
			if (selectedBlocks.Count != 1)
				return;

			// Suppresses painting until the block is resized and moved.
			updating = true;
			Block block = selectedBlocks.First();
			int width = block.Size.Width;
			RenameBlockDialog dialog = new RenameBlockDialog(block);
			dialog.ShowDialog();
			dialog.Dispose();
			Graphics graphics = CreateGraphics();
			GetBlockDrawHelper(block).UpdateSize(graphics);
			// Keeps the block's centre: width growing from 100 to 140 moves it 20 left.
			block.Location = new Point(block.Location.X - (block.Size.Width - width) / 2, block.Location.Y);
			GetBlockDrawHelper(block).UpdateSize(graphics);
			graphics.Dispose();
			UpdateConnections(block);
			updating = false;
			Refresh();
		}

		private void ScrollIfNeeded()
		{
			Point mouseLocation = PointToClient(Cursor.Position);

			int scrollRight;
			// Each axis scrolls toward the cursor by at most InnerPadding, clamped so the value
			// stays within the scroll range.
			if (mouseLocation.X > Width && (scrollRight = HorizontalScroll.Maximum - HorizontalScroll.Value) > 0)
			{
				HorizontalScroll.Value += Math.Min(InnerPadding, scrollRight);
			}
			if (mouseLocation.X < 0 && HorizontalScroll.Value > 0)
			{
				HorizontalScroll.Value -= Math.Min(InnerPadding, HorizontalScroll.Value);
			}

			int scrollDown;
			if (mouseLocation.Y > Height && (scrollDown = VerticalScroll.Maximum - VerticalScroll.Value) > 0)
			{
				VerticalScroll.Value += Math.Min(InnerPadding, scrollDown);
			}
			if (mouseLocation.Y < 0 && VerticalScroll.Value > 0)
			{
				VerticalScroll.Value -= Math.Min(InnerPadding, VerticalScroll.Value);
			}
		}

		private void StartMovingBlocks(Block block, List<Block> prevSelectedBlocks, IEnumerable<Connection> prevSelectedConnections, Point location)
		{
			movingBlocks = true;
			// Clicking a block that was in the previous selection restores that whole selection,
			// with its connections, so all of it moves together.
			if (prevSelectedBlocks.Contains(block))
			{
				selectedBlocks.AddRange(prevSelectedBlocks);
				selectedConnections.AddRange(prevSelectedConnections);
			}
			else
				selectedBlocks.Add(block);
			UpdateDrawSelectedConnections();
			movingStartPosition = location;
			Refresh();
		}

		private void StartMovingConnection(Point location)
		{
			movingStartPosition = location;

			// A dragged end point is fixed on both axes, and movingConnectionEnd records whether
			// it is the last point.
			if (movingPoints.Length == 1)
			{
				movingPoints[0].FixedX = true;
				movingPoints[0].FixedY = true;
				movingConnectionEnd = movingConnection.Points.Last() == movingPoints[0];
			}
			else
			{
				// A segment touching an attached end cannot be dragged; the drag is dropped.
				if ((movingPoints[0] == movingConnection.Points.First() && movingConnection.BeginParameter != null) ||
					(movingPoints[1] == movingConnection.Points.Last() && movingConnection.EndParameter != null))
				{
					movingConnection = null;
					movingPoints = null;
					return;
				}

				// The coordinate along the segment's axis is fixed, matching how MoveConnection
				// moves it.
				if (movingPoints[0].X == movingPoints[1].X)
				{
					movingPoints[0].FixedX = true;
					movingPoints[1].FixedX = true;
				}
				else
				{
					movingPoints[0].FixedY = true;
					movingPoints[1].FixedY = true;
				}
			}
		}

		private void StartMovingPort(Block block, int portIndex, bool left, bool controlIsPressed, Point location)
		{
			Parameter parameter = left ? block.LeftParametersToShow[portIndex] : block.RightParametersToShow[portIndex];
			Connection connection = Model.GetConnection(parameter);
			// Ctrl on a free port starts a new connection; a connected port is detached and its
			// end dragged, with or without Ctrl; a free port without Ctrl does nothing.
			if (controlIsPressed && connection == null)
			{
				StartNewConnection(parameter, location);
			}
			else if (connection != null)
			{
				movingConnectionEnd = connection.BeginParameter != parameter;

				// The end at this port is detached at once, so releasing away from a port leaves
				// it unattached.
				if (connection.BeginParameter == parameter)
				{
					connection.SetBegin(null, null);
					movingPoints = new[] { connection.Points.First() };
				}
				else
				{
					connection.SetEnd(null, null);
					movingPoints = new[] { connection.Points.Last() };
				}

				movingConnection = connection;
				movingStartPosition = location;
			}
		}

		private void StartNewConnection(Parameter parameter, Point location)
		{
			Connection connection = new Connection();
			// The new connection has two points, the port position and a cursor point; the cursor
			// point is the one dragged.
			movingPoints = new[] { new ConnectionPoint(WindowToModelCoordinates(location)) };
			movingConnection = connection;

			Block block = GetBlock(parameter);
			Point parameterPoint = GetBlockDrawHelper(block).GetPortPosition(parameter);
			connection.Points.Add(new ConnectionPoint(parameterPoint));
			connection.Points.Add(movingPoints[0]);
			connection.SetBegin(parameter, block);
			Model.Connections.Add(connection);

			movingStartPosition = location;
			movingConnectionEnd = true;
			connection.Refresh();
		}

		private void StartSelectingBlocks(Point location)
		{
			selectingBlocks = true;
			// The rectangle starts with zero size at the press point in model coordinates.
			selectingBlocksRect.Location = WindowToModelCoordinates(location);
			selectingBlocksRect.Width = 0;
			selectingBlocksRect.Height = 0;
		}

		private void StopMovingBlocks()
		{
			// After a move, each selected block's connection ends are snapped to its port
			// positions.
			foreach (Block block in selectedBlocks)
			{
				UpdateConnections(block);
			}
		}

		private void StopMovingConnection(Point location)
		{
			Point locationModel = WindowToModelCoordinates(location);
			if (movingPoints.Length == 1)
			{
				// Only a single dragged end can attach; it goes to the first block with a port
				// under the release point.
				foreach (Block block in Model.Blocks)
				{
					if (movingPoints.Contains(movingConnection.Points.First()) || movingPoints.Contains(movingConnection.Points.Last()))
					{
						BlockDrawHelper blockDrawHelper = GetBlockDrawHelper(block);

						int parameterIndex = blockDrawHelper.GetLeftParameterIndex(locationModel, InnerPadding);
						Parameter parameter;
						if (parameterIndex != -1)
							parameter = block.LeftParametersToShow[parameterIndex];
						else
						{
							parameterIndex = blockDrawHelper.GetRightParameterIndex(locationModel, InnerPadding);
							if (parameterIndex == -1)
								continue;
							parameter = block.RightParametersToShow[parameterIndex];
						}

						Connection connection = Model.GetConnection(parameter);

						// A port that already has a connection is not taken; the loop stops and
						// the end stays free.
						if (connection != null)
							break;

						Point point = blockDrawHelper.GetPortPosition(parameter);
						movingPoints[0].X = point.X;
						movingPoints[0].Y = point.Y;
						// The snapped point attaches to the side being dragged, end or begin as
						// recorded when the drag started.
						if (movingConnectionEnd)
							movingConnection.SetEnd(parameter, block);
						else
							movingConnection.SetBegin(parameter, block);
						movingConnection.Refresh();
						break;
					}
				}
			}
			// Refresh and Merge run for every connection drag, attached or not.
			movingConnection.Refresh();
			movingConnection.Merge();
		}

		private void StopSelectingBlocks()
		{
			selectedBlocks.Clear();
			selectedConnections.Clear();
			drawSelectedConnections.Clear();
			// A plain click with no drag has zero size and selects nothing.
			if (Math.Abs(selectingBlocksRect.Width) > 0 && Math.Abs(selectingBlocksRect.Height) > 0)
			{
				int x, y;
				Rectangle selection;
				foreach (Block block in Model.Blocks)
				{
					x = selectingBlocksRect.X + (selectingBlocksRect.Width > 0 ? 0 : selectingBlocksRect.Width);
					y = selectingBlocksRect.Y + (selectingBlocksRect.Height > 0 ? 0 : selectingBlocksRect.Height);
					selection = new Rectangle(x, y, Math.Abs(selectingBlocksRect.Width), Math.Abs(selectingBlocksRect.Height));
					BlockDrawHelper blockDrawHelper = GetBlockDrawHelper(block);
					// Partial overlap is enough to select a block.
					if (blockDrawHelper.RectangleInModel.IntersectsWith(selection))
						selectedBlocks.Add(block);
				}
				IEnumerable<Parameter> parameters;
				Connection connection;
				foreach (Block block in selectedBlocks)
				{
					parameters = block.LeftParametersToShow.Concat(block.RightParametersToShow);
					foreach (Parameter param in parameters)
					{
						connection = Model.GetConnection(param);
						if (connection == null)
							continue;
						// A connection is selected only when the block at its other end is
						// selected too, so MoveBlocks carries it whole.
						if ((param != connection.BeginParameter && connection.BeginParameter != null && selectedBlocks.Contains(GetBlock(connection.BeginParameter)))
							|| (param != connection.EndParameter && connection.EndParameter != null && selectedBlocks.Contains(GetBlock(connection.EndParameter))))
						{
							if (!selectedConnections.Contains(connection))
								selectedConnections.Add(connection);
						}
					}
				}
				UpdateDrawSelectedConnections();
			}
		}

		private void UpdateCopyCutPaste()
		{
			// Does nothing while MainForm is null.
			if (Program.MainForm != null)
			{
				Program.MainForm.CanCopyCutDelete = selectedBlocks.Count > 0;
				Program.MainForm.CanPaste = Clipboard.HasData;
			}
		}

		private void UpdateDrawSelectedConnections()
		{
			// Highlights every connection touching a selected block, including ones whose other
			// end is not selected.
			drawSelectedConnections.Clear();
			IEnumerable<Parameter> parameters;
			Connection connection;
			foreach (Block block in selectedBlocks)
			{
				parameters = block.LeftParametersToShow.Concat(block.RightParametersToShow);
				foreach (Parameter parameter in parameters)
				{
					connection = Model.GetConnection(parameter);
					if (connection != null)
						drawSelectedConnections.Add(connection);
				}
			}
		}

		private void UpdateSize()
		{
			int width = 0;
			int height = 0;
			foreach (Block block in Model.Blocks)
			{
				int x = block.Location.X + block.Size.Width;
				int y = block.Location.Y + block.Size.Height;
				width = Math.Max(width, x);
				height = Math.Max(height, y);
			}
			// The scroll area reaches the right and bottom edges of the furthest blocks plus
			// InnerPadding; an empty model gives 10 by 10.
			AutoScrollMinSize = new Size(width + InnerPadding, height + InnerPadding);
		}

		private Point WindowToModelCoordinates(Point point)
		{
			// Inverse of ModelToWindowCoordinates: window x 200 scrolled 100 right gives model x
			// 300.
			return new Point(point.X - AutoScrollPosition.X, point.Y - AutoScrollPosition.Y);
		}

		/// <summary>
		/// Shared, never-disposed drawing objects: black for normal lines, red for lines with a
		/// free end, blue for selection, and a translucent blue for the rubber band.
		/// </summary>
		private static readonly Brush BackgroundBrush = new SolidBrush(Color.White);
		private static readonly Brush ConnectionBrush = new SolidBrush(Color.Black);
		private static readonly Brush ConnectionErrorBrush = new SolidBrush(Color.Red);
		private static readonly Pen ConnectionErrorPen = new Pen(Color.Red, 1);
		private static readonly Pen ConnectionPen = new Pen(Color.Black, 1);
		private static readonly Brush ConnectionSelectedBrush = new SolidBrush(Color.FromArgb(255, 51, 153, 255));
		private static readonly Pen ConnectionSelectedPen = new Pen(Color.FromArgb(255, 51, 153, 255), 1);
		private static readonly Brush SelectingBlocksBrush = new SolidBrush(Color.FromArgb(100, 51, 153, 255));
		private static readonly Pen SelectingBlocksPen = new Pen(Color.FromArgb(255, 51, 153, 255));

		/// <summary>
		/// Hit radius in pixels for connection ends and segments, also the size of the end markers.
		/// </summary>
		private const int ConnectionCatchDistance = 5;
		private const int ConnectionWidth = 1;
		/// <summary>
		/// Used as the port hit tolerance, the scroll step while dragging and the margin added to
		/// the scroll area.
		/// </summary>
		private const int InnerPadding = 10;

		private readonly Dictionary<Block, BlockDrawHelper> blockDrawHelpers = new Dictionary<Block, BlockDrawHelper>();
		/// <summary>
		/// Connections drawn highlighted; this differs from selectedConnections, which lists the
		/// ones moved with the blocks.
		/// </summary>
		private readonly List<Connection> drawSelectedConnections = new List<Connection>();
		private readonly IList<Model> modelsStack = new List<Model>();
		/// <summary>
		/// The blocks acted on by move, delete, copy, cut, edit and rename.
		/// </summary>
		private readonly List<Block> selectedBlocks = new List<Block>();
		private readonly List<Connection> selectedConnections = new List<Connection>();
		
		/// <summary>
		/// The connection last right-clicked, which the delete-connection menu item removes.
		/// </summary>
		private Connection activeConnection;
		private ContextMenu blockMenu;
		private ContextMenu blocksMenu;
		private ContextMenu connectionMenu;
		private ContextMenu contextMenu;
		private bool movingBlocks;
		private Connection movingConnection;
		/// <summary>
		/// True when the dragged point is the connection's end, so dropping it on a port calls
		/// SetEnd, otherwise SetBegin.
		/// </summary>
		private bool movingConnectionEnd;
		/// <summary>
		/// Points being dragged: one for a free end, two for a segment; null when no connection is
		/// being moved.
		/// </summary>
		private ConnectionPoint[] movingPoints;
		/// <summary>
		/// Last mouse position in window coordinates; moves are computed as the delta from it.
		/// </summary>
		private Point movingStartPosition;
		private bool selectingBlocks;
		/// <summary>
		/// The rubber band in model coordinates; its size is negative when dragged up or left.
		/// </summary>
		private Rectangle selectingBlocksRect;

		/// <summary>
		/// Set while RenameBlock works, so OnPaint skips drawing.
		/// </summary>
		private bool updating;
	}
}
