/*
 * Base for CAD system integrations, plus a static registry holding one instance per concrete type.
 * GetInstance creates and records an instance on first request, CadSystems hands out a snapshot of
 * the registered ones for lookup by Name, and FinishAll asks each to shut down. Subclasses supply
 * the model update, parameter listing, initialization and shutdown. The base keeps the last error
 * text, the background-start option and helpers for path checks and for mapping mass properties to
 * read parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using DASY.Parameters;

namespace DASY.Blocks.CAD
{
    public abstract class CadSystem
    {
        #region fields

        /// <summary>
        /// Keyed by concrete type, so each type has at most one instance; entries are added here
        /// and never removed.
        /// </summary>
        private static readonly Dictionary<Type, CadSystem> CadSystemsList = new Dictionary<Type, CadSystem>();
        private string lastError;
        private readonly BoolOption startInBackground = new BoolOption("Start in background", false);

        #endregion

        protected CadSystem()
        {
        }

        #region static properties

        public static ReadOnlyCollection<CadSystem> CadSystems
        {
            // Builds a fresh array each call, so systems registered later do not appear in a
            // collection already handed out.
            get { return new ReadOnlyCollection<CadSystem>(CadSystemsList.Select(kv => kv.Value).ToArray()); }
        }

        #endregion

        public string CurrentStatus { get; set; }

        public string LastError
        {
            // Never returns null, so callers only need to test for an empty message.
            get { return lastError ?? string.Empty; }
            protected set { lastError = value; }
        }

        #region Extra parameters (Options)

        /// <summary>
        /// Subclasses override this to add options; the base list holds only the background-start
        /// flag, which starts as false for each instance.
        /// </summary>
        public virtual ReadOnlyCollection<Option> Options { get { return new ReadOnlyCollection<Option>(new Option[] { StartInBackground }); } }

        protected bool CloseOnExit { get; set; }

        protected BoolOption StartInBackground { get { return startInBackground; } }

        #endregion

        #region static metods 

        public static CadParameter CreateCadParameter(Parameter parameter, double value)
        {
            return new CadParameter {Name = parameter.Name, Value = value, Units = parameter.Units};
        }

        /// <summary>
        /// Освобождает все занятые ресерсы 
        /// </summary>
        /// <returns>Успех операции</returns>
        public static bool FinishAll()
        {
            // Finish is called on every registered system even after an earlier one returns false
            // or throws; any such failure makes the overall result false.
            bool failed = false;
            foreach (CadSystem cadSystem in CadSystemsList.Values)
                try
                {
                    if (!cadSystem.Finish())
                        failed = true;
                }
                catch 
                {
                    failed = true;
                }
            if (failed)
                return false;
            return true;
        }

        public static CadSystem GetInstance(Type cadSystemType)
        {
            if (CadSystemsList.TryGetValue(cadSystemType, out var instance))
                return instance;
            // The concrete type needs a public parameterless constructor, and it must derive from
            // CadSystem or the cast throws; the new instance is stored so the next request for the
            // type returns it.
            instance = (CadSystem) Activator.CreateInstance(cadSystemType);
            CadSystemsList.Add(cadSystemType, instance);

            return instance;
        }

        #endregion

        #region Interface-defined methods

        public abstract string FileNameFilter { get; }

        public abstract string Name { get; }

        /// <summary>
        /// Завершает работу с CAD-системой
        /// </summary>
        /// <returns>Успех операции</returns>
        protected abstract bool Finish();

        /// <summary>
        /// Возвращает список параметров трёхмерной модели по пути, задаваемому в качестве параметра.
        /// </summary>
        /// <param name="path">Путь к модели</param>
        /// <returns>Список параметров</returns>
        public abstract ReadOnlyCollection<CadParameter> GetParametersList(string path);

        /// <summary>
        /// Инициализация CAD-системы
        /// </summary>
        /// <returns>Удача инициализации</returns>
        public abstract bool InitCadSystem();

        /// <summary>
        /// Обновление модели: запись значений входных параметров 
        /// и получение значений результатных параметров. 
        /// </summary>
        /// <param name="path">Путь к модели</param>
        /// <param name="writeParameters">Входные параметры</param>
        /// <param name="readParameters">Выходные параметры</param>
        /// <param name="massProperties">Массовые характеристики</param>
        /// <param name="ignoreUpdateErrors">Проигнорировать неуспешное обновление модели (использовать предыдущие результаты)</param>
        /// <returns> Вернёт false, в случае если во время обновления в CAD-системе произошла ошибка.</returns>
        public abstract bool UpdateModel(string path,
                                         Dictionary<Parameter, double> writeParameters,
                                         Dictionary<Parameter, double> readParameters,
                                         CadMassProperties massProperties,
                                         bool ignoreUpdateErrors);

        /// <summary>
        /// Проверка корректности пути файла и (при необходимости) лицензии
        /// </summary>
        /// <returns>Корректность</returns>
        public virtual bool CheckFullPath(string path)
        {
            // File.Exists also returns false for a null or empty path, so a block whose model path
            // was never set fails this check; overrides can add further checks.
            if (!File.Exists(path))
                return false;
            return true;
        }

        public virtual void SetAvailableMassProperties(CadMassProperties cadMassProperties)
        {
            // By default every mass property is marked obtainable; overrides can clear Available
            // for quantities a system cannot deliver.
            foreach (var cadMassProperty in cadMassProperties)
                cadMassProperty.Value.Available = true;
        }

        #endregion
        #region protected methods

        protected Parameter GetMassPropertyParameter(CadMassProperty cadMassProperty, IEnumerable<Parameter> readParameters)
        {
            // Names are matched ignoring case and the first match wins; for example a setting
            // named "Ixx" finds a read parameter named "IXX".
            Parameter parameter =
                readParameters.FirstOrDefault(p => string.Compare(p.Name, cadMassProperty.Parameter, StringComparison.OrdinalIgnoreCase) == 0);
            if (parameter == null)
            {
                // Only null goes back to the caller, so the message is left in LastError for the
                // caller to report.
                LastError = string.Format("Parameter '{0}' was not found.", cadMassProperty.Parameter);
                return null;
            }

            return parameter;
        }

        #endregion

    }
}
