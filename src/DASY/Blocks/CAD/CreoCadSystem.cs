/*
 * Drives a Creo session through the pfcls asynchronous connection. It lists a model's double
 * parameters, writes new values, regenerates the model, and reads back parameters and mass
 * properties. GetParametersList and UpdateModel both go through OpenModel, which calls
 * InitCadSystem to start the session when needed and reuses the cached model when its origin
 * matches the requested file. The connection and model fields are the shared state: a new session
 * clears the model, a failed open clears it, and Finish clears both. Failures are reported by
 * returning null or false, with the message in LastError.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using DASY.Parameters;
using pfcls;

namespace DASY.Blocks.CAD
{
    /// <summary>
    /// CAD system over the pfcls interop interfaces. The session is started on first use and keeps
    /// the last opened model, so repeated updates of one model do not reopen it.
    /// </summary>
    public class CreoCadSystem : CadSystem
    {
        /// <summary>
        /// The parameter value discriminator of a double; only doubles are listed and written.
        /// </summary>
        private const int ParamValueDouble = 3;

        /// <summary>
        /// Holds the command that launches Creo, which the user can edit through Options.
        /// InitCadSystem appends the no-graphics switch to it when the session starts in
        /// background.
        /// </summary>
        private readonly Option startCommand = new Option("Start command", "parametric");
        /// <summary>
        /// Null until InitCadSystem succeeds, and reset to null by Finish or by a failed start, so
        /// the next call tries to start a session again.
        /// </summary>
        private IpfcAsyncConnection connection;
        /// <summary>
        /// Holds the model opened last, which OpenModel returns again when the same file is asked
        /// for instead of opening it anew.
        /// </summary>
        private IpfcModel model;

        public override string FileNameFilter
        {
            // The *.prt.* and *.asm.* patterns also accept names that carry a further suffix after
            // the extension, such as part.prt.3.
            get { return "Creo models (*.prt;*.asm)|*.prt;*.prt.*;*.asm;*.asm.*|All files (*.*)|*.*"; }
        }

        public override string Name { get { return "Creo"; } }

        public override ReadOnlyCollection<Option> Options
        {
            // Builds a new collection on each call, with the base options first and the start
            // command last.
            get { return new ReadOnlyCollection<Option>(base.Options.Concat(new[] { startCommand }).ToArray()); }
        }

        /// <summary>
        /// A session started in background has no window for the user, so it is ended on exit
        /// (after saving the model); a visible one is only disconnected and stays open.
        /// </summary>
        protected override bool Finish()
        {
            // When no session was ever started there is nothing to close, and this counts as
            // success.
            if (connection == null)
                return true;
            try
            {
                // CloseOnExit was set from StartInBackground when the session started.
                if (CloseOnExit)
                {
                    // Saving comes before End so that values written by UpdateModel are kept in
                    // the file.
                    if (model != null)
                        model.Save();
                    connection.End();
                }
                else
                    connection.Disconnect(null);
                return true;
            }
            catch (Exception e)
            {
                // The message is kept for the caller, and the finally block still drops the
                // connection.
                LastError = e.Message;
                return false;
            }
            finally
            {
                // Runs after either return, so a failed End or Disconnect still leaves no stale
                // connection, and the next InitCadSystem starts a fresh session.
                connection = null;
                model = null;
            }
        }

        public override ReadOnlyCollection<CadParameter> GetParametersList(string path)
        {
            // A null result means starting the session or opening the file failed, and LastError
            // is already set.
            IpfcModel cadModel = OpenModel(path);
            if (cadModel == null)
                return null;
            try
            {
                var result = new List<CadParameter>();
                foreach (IpfcParameter parameter in ((IpfcParameterOwner) cadModel).ListParams())
                {
                    var baseParameter = (IpfcBaseParameter) parameter;
                    IpfcParamValue value = baseParameter.Value;
                    // Parameters that hold anything other than a double are skipped, so they are
                    // neither listed nor offered for writing.
                    if (value.discr != ParamValueDouble)
                        continue;
                    // A missing unit or a description that is not a string becomes an empty
                    // string. Relation-driven parameters are marked read-only because a relation
                    // in the model sets their value.
                    result.Add(new CadParameter
                                   {
                                       Name = ((IpfcNamedModelItem) parameter).Name,
                                       Value = value.DoubleValue,
                                       Units = parameter.Units == null ? string.Empty : parameter.Units.Name,
                                       Description = parameter.Description as string ?? string.Empty,
                                       IsReadOnly = baseParameter.IsRelationDriven
                                   });
                }
                return result.AsReadOnly();
            }
            catch (Exception e)
            {
                // Any failure part way through drops the whole list rather than returning the
                // parameters read so far.
                LastError = e.Message;
                return null;
            }
        }

        public override bool InitCadSystem()
        {
            // A session that is still running is reused; one that has stopped falls through and a
            // new one is started.
            if (connection != null && connection.IsRunning())
                return true;
            // A model opened in an earlier session is not carried into the new one.
            model = null;
            try
            {
                CurrentStatus = String.Format("Starting {0} ...", Name);
                // With the default command and background start on, this gives "parametric
                // -g:no_graphics".
                string commandLine = startCommand.Value + (StartInBackground.GetValue() ? " -g:no_graphics" : string.Empty);
                connection = new CCpfcAsyncConnection().Start(commandLine, ".");
                // Set only after Start succeeded, so Finish ends exactly the background sessions
                // it started.
                CloseOnExit = StartInBackground.GetValue();
                return true;
            }
            catch (Exception e)
            {
                connection = null;
                LastError = String.Format("Cannot start {0}: {1}", Name, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes every value first, regenerates once, fills enabled mass properties, then reads
        /// the remaining parameters. A parameter missing while writing returns false, and the
        /// values written before it stay changed in the open model.
        /// </summary>
        public override bool UpdateModel(string path,
                                         Dictionary<Parameter, double> writeParameters,
                                         Dictionary<Parameter, double> readParameters,
                                         CadMassProperties massProperties,
                                         bool ignoreUpdateErrors)
        {
            IpfcModel cadModel = OpenModel(path);
            if (cadModel == null)
                return false;
            try
            {
                var owner = (IpfcParameterOwner) cadModel;
                foreach (KeyValuePair<Parameter, double> kv in writeParameters)
                {
                    var baseParameter = (IpfcBaseParameter) GetParameter(owner, kv.Key.Name, cadModel);
                    if (baseParameter == null)
                        return false;
                    IpfcParamValue value = baseParameter.Value;
                    value.DoubleValue = kv.Value;
                    baseParameter.Value = value;
                }

                // With ignoreUpdateErrors set, a failed regeneration does not stop the update.
                try
                {
                    ((IpfcSolid) cadModel).Regenerate(null);
                }
                catch (Exception e)
                {
                    // Ignored, the values of the last successful regeneration are read below.
                    if (!ignoreUpdateErrors)
                    {
                        LastError = String.Format("Model {0} was not regenerated:\n{1}", cadModel.FileName, e.Message);
                        return false;
                    }
                }

                // Records the read parameters filled from mass properties, so the loop below does
                // not look them up as model parameters and overwrite them.
                var massParameters = new HashSet<Parameter>();
                IpfcMassProperty cadMassProperty = null;
                foreach (KeyValuePair<CadMassProperties.MassPropertyType, CadMassProperty> kv in massProperties.Where(p => p.Value.Enabled))
                {
                    // An enabled mass property with no matching read parameter fails the whole
                    // update.
                    Parameter parameter = GetMassPropertyParameter(kv.Value, readParameters.Keys);
                    if (parameter == null)
                        return false;
                    // Computed at most once and only when at least one property is enabled, so the
                    // same result serves all of them.
                    if (cadMassProperty == null)
                        cadMassProperty = ((IpfcSolid) cadModel).GetMassProperty(null);
                    readParameters[parameter] = GetMassPropertyValue(cadMassProperty, kv.Key);
                    massParameters.Add(parameter);
                }

                // The keys are copied with ToList because the loop assigns into readParameters,
                // and changing the dictionary while enumerating its keys would throw.
                foreach (Parameter parameter in readParameters.Keys.Where(p => !massParameters.Contains(p)).ToList())
                {
                    var baseParameter = (IpfcBaseParameter) GetParameter(owner, parameter.Name, cadModel);
                    if (baseParameter == null)
                        return false;
                    readParameters[parameter] = baseParameter.Value.DoubleValue;
                }
                return true;
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Puts a not-found message naming the model into LastError and returns null, and the
        /// callers then return false.
        /// </summary>
        private IpfcParameter GetParameter(IpfcParameterOwner owner, string name, IpfcModel cadModel)
        {
            IpfcParameter parameter = owner.GetParam(name);
            if (parameter == null)
                LastError = String.Format("Parameter '{0}' was not found in model {1}.", name, cadModel.FileName);
            return parameter;
        }

        /// <summary>
        /// Relies on the order of MassPropertyType: mass, volume, centre of gravity, the two
        /// inertia tensors (xx, xy, xz, yy, yz, zz each), principal moments, then the three axes.
        /// </summary>
        private static double GetMassPropertyValue(IpfcMassProperty cadMassProperty, CadMassProperties.MassPropertyType type)
        {
            // The two arrays map a tensor offset to its upper-triangle cell in the order xx, xy,
            // xz, yy, yz, zz. For example, offset 4 gives row 1 and column 2, which is yz.
            int[] rows = { 0, 0, 0, 1, 1, 2 };
            int[] columns = { 0, 1, 2, 1, 2, 2 };
            int i = (int) type;
            if (type == CadMassProperties.MassPropertyType.Mass)
                return cadMassProperty.Mass;
            if (type == CadMassProperties.MassPropertyType.Volume)
                return cadMassProperty.Volume;
            // The centre-of-gravity types come in the order X, Y, Z, so their offset from
            // CenterOfGravityX is the vector index 0 to 2.
            if (type <= CadMassProperties.MassPropertyType.CenterOfGravityZ)
                return cadMassProperty.GravityCenter.Item(i - (int) CadMassProperties.MassPropertyType.CenterOfGravityX);
            if (type <= CadMassProperties.MassPropertyType.InertiaZz)
            {
                i -= (int) CadMassProperties.MassPropertyType.InertiaXx;
                return cadMassProperty.CoordSysInertiaTensor.Item(rows[i], columns[i]);
            }
            if (type <= CadMassProperties.MassPropertyType.InertiaCgZz)
            {
                i -= (int) CadMassProperties.MassPropertyType.InertiaCgXx;
                return cadMassProperty.CenterGravityInertiaTensor.Item(rows[i], columns[i]);
            }
            if (type <= CadMassProperties.MassPropertyType.Inertia3)
                return cadMassProperty.PrincipalMoments.Item(i - (int) CadMassProperties.MassPropertyType.Inertia1);
            // Every type that remains is an axis component. Its offset from Rotation1X gives the
            // axis as i / 3 and the component as i % 3, so offset 4 is axis 1, component 1.
            i -= (int) CadMassProperties.MassPropertyType.Rotation1X;
            return cadMassProperty.PrincipalAxes.Item(i / 3).Item(i % 3);
        }

        /// <summary>
        /// Starts the session when needed and opens the model unless it is the one opened last.
        /// </summary>
        private IpfcModel OpenModel(string path)
        {
            if (!InitCadSystem())
                return null;
            try
            {
                // The requested path is made absolute against the current directory and compared
                // without case. The cached model is therefore reused for "Part.prt" and for
                // ".\part.prt" alike when both resolve to its origin.
                if (model != null && string.Equals(model.Origin, Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase))
                    return model;
                IpfcModelDescriptor descriptor = new CCpfcModelDescriptor().CreateFromFileName(path);
                // The newly opened model replaces the cached one.
                model = connection.Session.OpenFile(descriptor).Model;
                return model;
            }
            catch (Exception e)
            {
                // Cleared so that a later call does not return a model whose open failed.
                model = null;
                LastError = String.Format("Cannot open model {0}:\n{1}", path, e.Message);
                return null;
            }
        }
    }
}
