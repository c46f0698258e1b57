using System;
using System.IO;
using _3S.ElreVia.Core;
using _3S.ElreVia.Host;
using Xunit;

namespace GMProgrammer.Tests
{
    public class ScriptDriverSoftMotionTests
    {
        /// <summary>Runs the script as the host runs --runscript and gives what it printed to the file out.</summary>
        private static string RunScript(string script)
        {
            string folder = Path.Combine(Path.GetTempPath(), "gm-script-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            string scriptFile = Path.Combine(folder, "script.py");
            // The script is wrapped so that out is opened first and closed last, which puts
            // everything written in the file before it is read. FOLDER is replaced by the temp
            // folder; r'' keeps the path's backslashes literal.
            File.WriteAllText(scriptFile, "out = open(r'" + Path.Combine(folder, "out.txt") + "', 'w')\n" + script.Replace("FOLDER", folder) + "\nout.close()\n");
            HostScriptExecutor.RunScript(scriptFile);
            return File.ReadAllText(Path.Combine(folder, "out.txt"));
        }

        [Fact]
        public void ScriptsSetTheProfileReadTheMetricsAndWriteAndReadACam()
        {
            using (MainWindowTests.StartHost())
            {
                IProject project = SystemInstances.Engine.Projects.CreateProject("Machine.project", true);
                // The controller gives projects.primary an Application for the script to find.
                MainWindowTests.AddDevice(project, 4102, "16A9 0007");
                string output = RunScript(@"
app = projects.primary.find('Application')[0]
cam = app.create_child('Cam1', '{A1BF52EE-F3B4-40ee-BD65-F314EDCC0066}')
out.write('versions %s\n' % [str(v) for v in sm_profiles.available_versions])
sm_profiles.set_newest_version()
out.write('current %s\n' % sm_profiles.current_version)
m = sm_metrics.get_metrics_for_application(app)
out.write('metrics %d %d %d %d\n' % (m.num_real_axes, m.num_virtual_axes, m.num_axis_groups, m.num_cnc_interpolators))
out.write('cam %s %s\n' % (cam.is_cam_object, app.is_cam_object))
out.write('write %s read %s\n' % (cam.write_to_file(r'FOLDER/cam1.cam'), cam.read_from_file(r'FOLDER/cam1.cam')))
");
                // With no axes, all four metrics are 0. Only the cam child counts as a cam object,
                // not the application.
                Assert.Equal("versions ['4.18.0.0']\ncurrent 4.18.0.0\nmetrics 0 0 0 0\ncam True False\nwrite True read True\n", output);
            }
        }
    }
}
