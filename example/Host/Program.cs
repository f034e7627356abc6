// The host's part: a small console host that loads the add-ons as the ERP does. It fills the
// stand-in database from a data file, then runs a service or a dialog of an add-on named on the
// command line and prints what it returns, the trace output and the rows that changed.
//   Host <data.xml> service <service type> <method> [Name=Value ...]
//   Host <data.xml> dialog <dialog class> [Property=Choice,Choice ...]
//   Host <data.xml> worker <worker class> <action method> [Table:ID ...] [Option=Value ...]
//   Host <data.xml> edit <Table:ID> [Property=Value ...]
//   Host <data.xml> import <import filter class> <file>
//   Host <data.xml> actions
// A service's value @path stands for the text of that file.
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Soneta.Business;
using Soneta.Business.Db;
using Soneta.Business.ImpExp;
using Soneta.Handel;
using Soneta.Types;
using Soneta.Business.UI;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            var login = new Login();
            var session = login.CreateSession(false, false);
            Load(session, args[0]);
            session.Save();
            int mark = BusinessModule.GetInstance(session).ChangeInfos.Select(c => c.ID).DefaultIfEmpty().Max();
            var addIns = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll")
                .Where(f => Path.GetFileName(f).StartsWith("tellatro", StringComparison.OrdinalIgnoreCase)).Select(Assembly.LoadFrom).ToList();
            // The program starts: the add-ons' initializers and handlers of trade documents are
            // registered, then the user's session reads the data.
            foreach (var initializer in addIns.SelectMany(a => a.GetCustomAttributes<ProgramInitializerAttribute>()))
                ((IProgramInitializer)Activator.CreateInstance(initializer.Initializer)).Initialize();
            foreach (var handler in addIns.SelectMany(a => a.GetCustomAttributes<ZmianaDokumentuHandlowegoAttribute>()))
                HandelModule.Zmiany.Add((IZmianaDokumentuHandlowego)Activator.CreateInstance(handler.Handler));
            session = login.CreateSession(false, false);
            try
            {
                object result;
                switch (args[1])
                {
                    case "service":
                        result = RunService(session, addIns, args[2], args[3], args.Skip(4).ToArray());
                        break;
                    case "dialog":
                        result = RunDialog(session, addIns, args[2], args.Skip(3).ToArray());
                        break;
                    case "worker":
                        result = RunWorker(session, addIns, args[2], args[3], args.Skip(4).ToArray());
                        break;
                    case "edit":
                        result = Edit(session, args[2], args.Skip(3).ToArray());
                        break;
                    case "import":
                        result = RunImport(session, addIns, args[2], args[3]);
                        break;
                    case "actions":
                        result = Actions(addIns);
                        break;
                    default:
                        throw new ArgumentException("Unknown command " + args[1]);
                }
                Console.WriteLine(result);
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine("Error: " + e.Message);
                return 1;
            }
            finally
            {
                foreach (var change in BusinessModule.GetInstance(session).ChangeInfos.Cast<ChangeInfo>().Where(c => c.ID > mark)
                             .Select(c => (c.SourceTable, c.SourceGuid)).Distinct())
                    Console.WriteLine($"changed: {change.SourceTable} " + session.Tables[change.SourceTable]
                        .FirstOrDefault(r => r.GetGuidedRoot()?.Guid == change.SourceGuid));
            }
            return 0;
        }

        /// <summary>Makes the registered implementation of the service with the session (without one when
        /// it takes none), as the host does, and calls the method with the session or with one parameter
        /// object filled from Name=Value pairs.</summary>
        private static object RunService(Session session, List<Assembly> addIns, string serviceName, string methodName, string[] values)
        {
            var registration = addIns.SelectMany(a => a.GetCustomAttributes<ServiceAttribute>())
                .First(s => s.ServiceType.FullName == serviceName);
            var service = registration.Implementation.GetConstructor(new[] { typeof(Session) }) != null
                ? Activator.CreateInstance(registration.Implementation, session) : Activator.CreateInstance(registration.Implementation);
            var method = registration.ServiceType.GetMethod(methodName);
            if (method.GetParameters()[0].ParameterType == typeof(Session)) return method.Invoke(service, new object[] { session });
            var parameter = Activator.CreateInstance(method.GetParameters()[0].ParameterType);
            foreach (var pair in values.Select(v => v.Split(new[] { '=' }, 2)))
            {
                var property = parameter.GetType().GetProperty(pair[0]);
                var text = pair[1].StartsWith("@") ? File.ReadAllText(pair[1].Substring(1)) : pair[1];
                property.SetValue(parameter, Convert.ChangeType(text, property.PropertyType, CultureInfo.InvariantCulture));
            }
            return method.Invoke(service, new[] { parameter });
        }

        /// <summary>Opens a dialog registered in the tools menu with the session, chooses the rows named
        /// for each property from the dialog's GetList lookup, checks the verifiers and commits.</summary>
        private static object RunDialog(Session session, List<Assembly> addIns, string name, string[] values)
        {
            var type = addIns.SelectMany(a => a.GetCustomAttributes<MenuToolAttribute>()).Select(m => m.Dialog).First(t => t.Name == name);
            var dialog = Activator.CreateInstance(type, session);
            foreach (var pair in values.Select(v => v.Split(new[] { '=' }, 2)))
            {
                var property = type.GetProperty(pair[0]);
                var choices = ((IEnumerable)type.GetMethod("GetList" + pair[0]).Invoke(dialog, null)).Cast<Row>();
                var chosen = choices.Where(r => pair[1].Split(',').Contains(r.ToString())).ToArray();
                var array = Array.CreateInstance(property.PropertyType.GetElementType(), chosen.Length);
                Array.Copy(chosen, array, chosen.Length);
                property.SetValue(dialog, array);
            }
            var failed = session.Verifiers.FirstOrDefault(v => !v.Check());
            if (failed != null) throw new InvalidOperationException(failed.Description);
            var committable = (ICommittable)dialog;
            var context = new Context(session);
            return committable.OnCommitting(context) ?? committable.OnCommitted(context) ?? "OK";
        }

        /// <summary>Makes a registered worker with the action's context holding the rows named (each
        /// type of row also as an array, the selection), as the host does, and runs its action method.
        /// When the action asks for options, they are set from Option=Value and accepted.</summary>
        private static object RunWorker(Session session, List<Assembly> addIns, string name, string action, string[] values)
        {
            var type = addIns.SelectMany(a => a.GetCustomAttributes<WorkerAttribute>()).Select(w => w.Worker).First(t => t.Name == name);
            var context = new Context(session);
            var rows = values.Where(v => !v.Contains("=")).Select(v => FindRow(session, v)).ToList();
            foreach (var group in rows.GroupBy(r => r.GetType()))
            {
                var array = Array.CreateInstance(group.Key, group.Count());
                Array.Copy(group.ToArray(), array, array.Length);
                context[array.GetType()] = array;
                context.Set(group.First());
            }
            // What the host gives for a type: the context, its session and login, a UI location, or the
            // context's value or chosen row of that type.
            object Given(Type t) => t == typeof(Context) ? context : t == typeof(Session) ? session : t == typeof(Login) ? session.Login
                : t == typeof(UILocation) ? new UILocation() : context[t] ?? rows.FirstOrDefault(t.IsInstanceOfType);
            // Before it offers the action, the host asks the worker's IsVisible<Action>, IsEnabled<Action>
            // and IsVisible; a parameter that it cannot give hides the action.
            foreach (var check in type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                         .Where(m => m.ReturnType == typeof(bool) && new[] { "IsVisible" + action, "IsEnabled" + action, "IsVisible" }.Contains(m.Name)))
            {
                var arguments = check.GetParameters().Select(p => Given(p.ParameterType)).ToArray();
                if (arguments.Contains(null) || !(bool)check.Invoke(null, arguments))
                    throw new InvalidOperationException("the action is not available");
            }
            var worker = type.GetConstructor(new[] { typeof(Context) }) != null ? Activator.CreateInstance(type, context) : Activator.CreateInstance(type);
            foreach (var property in type.GetProperties().Where(p => p.GetCustomAttribute<ContextAttribute>() != null))
                property.SetValue(worker, Given(property.PropertyType));
            // The action's method: the one marked as an action when the name is overloaded.
            var method = type.GetMethods().Where(m => m.Name == action).OrderBy(m => m.GetCustomAttribute<ActionAttribute>() == null).First();
            var result = method.Invoke(worker, method.GetParameters().Select(p => p.ParameterType == typeof(Context) ? (object)context : session).ToArray());
            if (result is QueryContextInformation query && query.Parameters != null)
            {
                Set(query.Parameters, values.Where(v => v.Contains("=")));
                result = query.Accept(null);
            }
            return result ?? "OK";
        }

        /// <summary>Sets properties of a row in a transaction of the session and saves it, as the user
        /// editing the row does.</summary>
        private static object Edit(Session session, string row, string[] values)
        {
            var target = FindRow(session, row);
            using (var transaction = session.Logout(true))
            {
                Set(target, values);
                transaction.Commit();
            }
            session.Save();
            return target;
        }

        private static Row FindRow(Session session, string name)
        {
            var parts = name.Split(':');
            return session.Tables[parts[0]][int.Parse(parts[1])];
        }

        private static void Set(object target, IEnumerable<string> values)
        {
            foreach (var pair in values.Select(v => v.Split(new[] { '=' }, 2)))
            {
                var property = Property(target.GetType(), pair[0]);
                property.SetValue(target, Convert.ChangeType(pair[1], property.PropertyType, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>Opens a registered import filter of the import dialog with the login and gives it
        /// the chosen file.</summary>
        private static object RunImport(Session session, List<Assembly> addIns, string name, string path)
        {
            var type = addIns.SelectMany(a => a.GetCustomAttributes<ImportFilterAttribute>()).Select(f => f.Filter).First(t => t.Name == name);
            var filter = (ImportFilter)Activator.CreateInstance(type);
            filter.Login = session.Login;
            var query = (QueryContextInformation)filter.CreateReader10();
            Console.WriteLine(query.Caption + ": " + path);
            return query.Accept(new NamedStream(Path.GetFullPath(path), File.ReadAllBytes(path)));
        }

        /// <summary>The registrations of the add-ons: workers with their actions and the rows they serve,
        /// initializers, handlers of document changes and services.</summary>
        private static string Actions(List<Assembly> addIns)
        {
            var lines = new List<string>();
            foreach (var addIn in addIns)
            {
                lines.Add(addIn.GetName().Name + ":");
                foreach (var worker in addIn.GetCustomAttributes<WorkerAttribute>())
                    foreach (var action in worker.Worker.GetMethods().Select(m => m.GetCustomAttribute<ActionAttribute>()).Where(a => a != null))
                        lines.Add($"  action \"{action.Caption}\" {worker.Worker.Name} on {worker.RowType?.Name ?? "database"}");
                lines.AddRange(addIn.GetCustomAttributes<MenuToolAttribute>().Select(m => "  menu tool " + m.Dialog.Name));
                lines.AddRange(addIn.GetCustomAttributes<ImportFilterAttribute>().Select(f => "  import filter " + f.Filter.Name));
                lines.AddRange(addIn.GetCustomAttributes<ProgramInitializerAttribute>().Select(i => "  initializer " + i.Initializer.Name));
                lines.AddRange(addIn.GetCustomAttributes<ZmianaDokumentuHandlowegoAttribute>().Select(h => "  trade document handler " + h.Handler.Name));
                lines.AddRange(addIn.GetCustomAttributes<ServiceAttribute>().Select(s => $"  service {s.ServiceType.Name}: {s.Implementation.Name}"));
            }
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>The property of the most derived type that declares it.</summary>
        private static PropertyInfo Property(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null) return property;
            }
            return null;
        }

        /// <summary>Reads the data file: one element per row, named after its type, with attributes for
        /// its properties (a row property takes the referenced row's ID, or Table:ID, a Guid property
        /// Table:ID for that row's Guid; Config.X sets a setting).</summary>
        private static void Load(Session session, string path)
        {
            var rowTypes = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .Where(t => typeof(Row).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            foreach (var element in XDocument.Load(path).Root.Elements())
            {
                var row = (Row)Activator.CreateInstance(rowTypes.First(t => t.Name == element.Name.LocalName));
                foreach (var attribute in element.Attributes())
                {
                    object target = row;
                    var names = attribute.Name.LocalName.Split('.');
                    foreach (var name in names.Take(names.Length - 1)) target = Property(target.GetType(), name).GetValue(target);
                    var property = Property(target.GetType(), names.Last());
                    var type = property.PropertyType;
                    var reference = attribute.Value.Split(':');
                    object value = typeof(Row).IsAssignableFrom(type)
                        ? session.Tables[reference.Length > 1 ? reference[0] : Database.TableNameOf(type)][int.Parse(reference.Last())]
                        : type.IsEnum ? Enum.Parse(type, attribute.Value)
                        : type == typeof(Guid) && reference.Length > 1 ? ((GuidedRow)session.Tables[reference[0]][int.Parse(reference[1])]).Guid
                        : type == typeof(Guid) ? Guid.Parse(attribute.Value)
                        : type == typeof(Date) ? Date.Parse(attribute.Value)
                        : Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture);
                    property.SetValue(target, value);
                }
                session.AddRow(row);
            }
        }
    }
}
