// Stand-in for the CAD host program behind the pfcls interop interfaces. There is no COM here,
// so the host runs in-process: CCpfcAsyncConnection.Start makes a session and does not run the
// command line. A model file is a text file of "name = value [unit]" lines. A value that is not a
// number is an expression over other parameters (+ - * / ^, parentheses); such parameters are
// driven by it and are recomputed when the model is regenerated. Mass properties are read from the
// model's parameters named mass, volume, cgx, cgy, cgz, Ixx..Izz, cgIxx..cgIzz, I1..I3, R1x..R3z
// (any case; a missing one reads 0).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace pfcls
{
    public class CCpfcAsyncConnection
    {
        /// <summary>
        /// TextPath is ignored as well, and no separate program is started. In pfcls, Start
        /// launches the host program and connects to it.
        /// </summary>
        public IpfcAsyncConnection Start(string CmdLine, string TextPath)
        {
            return new HostConnection();
        }
    }

    public class CCpfcModelDescriptor
    {
        public IpfcModelDescriptor CreateFromFileName(string FileName)
        {
            return new HostModelDescriptor { FileName = FileName };
        }
    }

    internal class HostConnection : IpfcAsyncConnection
    {
        private bool running = true;
        private readonly HostSession session = new HostSession();

        public IpfcSession Session { get { return running ? session : null; } }
        public void End() { running = false; }
        /// <summary>
        /// Here Disconnect ignores the timeout and acts like End. In pfcls, Disconnect drops the
        /// connection and leaves the host program running, while End stops it.
        /// </summary>
        public void Disconnect(object _TimeoutSec) { running = false; }
        public bool IsRunning() { return running; }
    }

    internal class HostModelDescriptor : IpfcModelDescriptor
    {
        public string FileName;
    }

    internal class HostSession : IpfcSession
    {
        public IpfcWindow OpenFile(IpfcModelDescriptor MdlDescr)
        {
            return new HostWindow { Model = new HostModel(((HostModelDescriptor) MdlDescr).FileName) };
        }
    }

    internal class HostWindow : IpfcWindow
    {
        public IpfcModel Model { get; set; }
        /// <summary>
        /// Empty in this stub. In pfcls, Activate makes this window the current one.
        /// </summary>
        public void Activate() { }
    }

    internal class HostModel : IpfcModel, IpfcSolid, IpfcParameterOwner
    {
        private readonly List<HostParameter> parameters = new List<HostParameter>();

        public HostModel(string path)
        {
            Origin = Path.GetFullPath(path);
            var line = new Regex(@"^\s*([A-Za-z_]\w*)\s*=\s*(.*?)\s*(\[(.*)\])?\s*$");
            foreach (string text in File.ReadAllLines(Origin).Where(l => l.Trim().Length > 0))
            {
                Match m = line.Match(text);
                if (!m.Success || m.Groups[2].Value.Length == 0)
                    throw new InvalidDataException("Not a parameter line: " + text);
                var p = new HostParameter { Name = m.Groups[1].Value, Units = m.Groups[3].Success ? new HostUnit { Name = m.Groups[4].Value } : null };
                double value;
                if (double.TryParse(m.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    p.Number.DoubleValue = value;
                else
                    p.Expression = m.Groups[2].Value;
                parameters.Add(p);
            }
            try { Regenerate(null); }
            catch (InvalidOperationException) { }
        }

        public string FileName { get { return Path.GetFileName(Origin); } }
        public string Origin { get; private set; }

        public void Save()
        {
            File.WriteAllLines(Origin, parameters.Select(p => string.Format(CultureInfo.InvariantCulture, "{0} = {1}{2}",
                p.Name, p.Expression ?? p.Number.DoubleValue.ToString("R", CultureInfo.InvariantCulture),
                p.Units == null ? "" : " [" + p.Units.Name + "]")));
        }

        /// <summary>
        /// Empty in this stub. In pfcls, Display shows the model in its window.
        /// </summary>
        public void Display() { }

        public IpfcParameter GetParam(string Name)
        {
            return parameters.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        public IpfcParameters ListParams() { return new HostParameters { List = parameters.ToArray() }; }

        /// <summary>
        /// All expressions are computed first and stored together, so a failure changes nothing.
        /// </summary>
        public void Regenerate(object Instrs)
        {
            // Instrs is ignored here; in pfcls it carries regeneration instructions that change
            // how the model is regenerated.
            var values = new Dictionary<HostParameter, double>();
            foreach (HostParameter p in parameters.Where(p => p.Expression != null))
                Evaluate(p, values, new HashSet<HostParameter>());
            foreach (var kv in values)
                kv.Key.Number.DoubleValue = kv.Value;
        }

        /// <summary>
        /// CoordSysName is ignored, so every call gives the same values read from the parameters.
        /// In pfcls, a non-null name gives the properties in that coordinate system.
        /// </summary>
        public IpfcMassProperty GetMassProperty(object CoordSysName)
        {
            Func<string, double> get = name =>
            {
                var p = (HostParameter) GetParam(name);
                return p == null ? 0.0 : p.Number.DoubleValue;
            };
            Func<string, HostTriple> triple = name => new HostTriple(new[] { "x", "y", "z" }.Select(a => get(name + a)).ToArray());
            Func<string, HostInertia> inertia = name => new HostInertia { Get = (i, j) => get(name + "xyz"[Math.Min(i, j)] + "xyz"[Math.Max(i, j)]) };
            return new HostMassProperty
            {
                Mass = get("mass"),
                Volume = get("volume"),
                GravityCenter = triple("cg"),
                CoordSysInertiaTensor = inertia("I"),
                CenterGravityInertiaTensor = inertia("cgI"),
                PrincipalMoments = new HostTriple(new[] { get("I1"), get("I2"), get("I3") }),
                PrincipalAxes = new HostAxes { Axes = new[] { triple("R1"), triple("R2"), triple("R3") } }
            };
        }

        private double Evaluate(HostParameter p, Dictionary<HostParameter, double> values, HashSet<HostParameter> visiting)
        {
            double value;
            if (p.Expression == null)
                return p.Number.DoubleValue;
            if (values.TryGetValue(p, out value))
                return value;
            if (!visiting.Add(p))
                throw new InvalidOperationException("Circular expression in parameter " + p.Name);
            value = new HostExpression(p.Expression, name =>
            {
                var other = (HostParameter) GetParam(name);
                if (other == null)
                    throw new InvalidOperationException(string.Format("Parameter {0} refers to unknown parameter {1}", p.Name, name));
                return Evaluate(other, values, visiting);
            }).Evaluate();
            if (double.IsNaN(value) || double.IsInfinity(value))
                throw new InvalidOperationException("Parameter " + p.Name + " can not be computed");
            values[p] = value;
            return value;
        }
    }

    internal class HostParameter : IpfcParameter, IpfcBaseParameter, IpfcNamedModelItem
    {
        public readonly HostParamValue Number = new HostParamValue();
        public string Expression;

        public string Name { get; set; }
        public IpfcUnit Units { get; set; }
        public object Description { get { return Expression; } set { } }
        public bool IsRelationDriven { get { return Expression != null; } }

        public IpfcParamValue Value
        {
            get { return new HostParamValue { DoubleValue = Number.DoubleValue }; }
            set
            {
                if (IsRelationDriven)
                    throw new InvalidOperationException("Parameter " + Name + " is driven by an expression");
                Number.DoubleValue = value.DoubleValue;
            }
        }
    }

    internal class HostUnit : IpfcUnit
    {
        public string Name { get; set; }
    }

    internal class HostParamValue : IpfcParamValue
    {
        // Values here are always doubles; 3 is the discriminator of a double value.
        public int discr { get { return 3; } }
        public double DoubleValue { get; set; }
    }

    internal class HostParameters : IpfcParameters
    {
        public object[] List;
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }

    internal class HostMassProperty : IpfcMassProperty
    {
        public double Volume { get; set; }
        public double Mass { get; set; }
        public CpfcPoint3D GravityCenter { get; set; }
        public CpfcInertia CoordSysInertiaTensor { get; set; }
        public CpfcInertia CenterGravityInertiaTensor { get; set; }
        public CpfcVector3D PrincipalMoments { get; set; }
        public CpfcPrincipalAxes PrincipalAxes { get; set; }
    }

    internal class HostTriple : CpfcPoint3D, CpfcVector3D
    {
        private readonly double[] items;
        public HostTriple(double[] items) { this.items = items; }
        public double Item(int Index) { return items[Index]; }
    }

    internal class HostInertia : CpfcInertia
    {
        public Func<int, int, double> Get;
        public double Item(int Row, int Column) { return Get(Row, Column); }
    }

    internal class HostAxes : CpfcPrincipalAxes
    {
        public CpfcVector3D[] Axes;
        public CpfcVector3D Item(int Index) { return Axes[Index]; }
    }

    /// <summary>
    /// Reads an expression of numbers, names, + - * / ^ and parentheses; ^ binds right to left.
    /// </summary>
    internal class HostExpression
    {
        private readonly string text;
        private readonly Func<string, double> lookup;
        private int pos;

        public HostExpression(string text, Func<string, double> lookup)
        {
            this.text = text;
            this.lookup = lookup;
        }

        public double Evaluate()
        {
            double value = Sum();
            if (Peek() != '\0')
                throw Error();
            return value;
        }

        private double Sum()
        {
            double value = Product();
            for (char c = Peek(); c == '+' || c == '-'; c = Peek())
            {
                pos++;
                value = c == '+' ? value + Product() : value - Product();
            }
            return value;
        }

        private double Product()
        {
            double value = Power();
            for (char c = Peek(); c == '*' || c == '/'; c = Peek())
            {
                pos++;
                value = c == '*' ? value * Power() : value / Power();
            }
            return value;
        }

        private double Power()
        {
            double value = Unary();
            if (Peek() != '^')
                return value;
            pos++;
            return Math.Pow(value, Power());
        }

        private double Unary()
        {
            char c = Peek();
            if (c == '-' || c == '+')
            {
                pos++;
                return c == '-' ? -Unary() : Unary();
            }
            if (c == '(')
            {
                pos++;
                double value = Sum();
                if (Peek() != ')')
                    throw Error();
                pos++;
                return value;
            }
            Match m = new Regex(@"\G(\d+\.?\d*([eE][-+]?\d+)?|\.\d+([eE][-+]?\d+)?|[A-Za-z_]\w*)").Match(text, pos);
            if (!m.Success)
                throw Error();
            pos += m.Length;
            return char.IsLetter(m.Value[0]) || m.Value[0] == '_'
                ? lookup(m.Value)
                : double.Parse(m.Value, CultureInfo.InvariantCulture);
        }

        private char Peek()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
            return pos < text.Length ? text[pos] : '\0';
        }

        private Exception Error()
        {
            return new InvalidOperationException(string.Format("Can not read expression '{0}' at position {1}", text, pos + 1));
        }
    }
}
