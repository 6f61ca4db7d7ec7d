using System;
using System.Windows.Forms;
using CalmeLio.Common.VideoEdge4.Objects;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Client.VideoClientComponents;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;

namespace HostExample
{
    // `client [IP]`: puts a recorder with two cameras into the store and shows the client plug-in's recorder editor in
    // the host's edit window, whose Save stores the edit. With IP it types IP into the address, saves as the Save button does,
    // prints whether it was saved and the address the store then holds, and closes.
    static class ClientCommand
    {
        public static int Run(string[] args)
        {
            var store = ClientServerConnection.Instance;
            var server = (VideoEdge4VideoServer)store.CreateObject(typeof(VideoEdge4VideoServer));
            server.Name = "Recorder 1";
            server.IPAddress = "127.0.0.1";
            server.UserID = server.DecodedPassword = "admin";
            server.Enabled = server.Online = true;
            store.PersistObject(server, server.GetType());
            for (int i = 1; i <= 2; i++)
            {
                var camera = (VideoEdge4VideoCamera)store.CreateObject(typeof(VideoEdge4VideoCamera));
                camera.Name = "Camera " + i;
                camera.Number = i;
                camera.ServerID = server.ObjectID;
                camera.Enabled = true;
                server.Container.Add(camera);
            }
            store.PersistObject(server, server.GetType());

            IClientComponent component = ClientComponentsManager.GetComponent(typeof(VideoEdge4VideoServer), false);
            var editor = (ClientComponentControl)ClientComponentsManager.GetUI(component, true);
            var form = new ObjectEditForm(editor, (VideoEdge4VideoServer)store.FindObject(typeof(VideoEdge4VideoServer), server.ObjectID));
            if (args.Length > 0)
                form.Shown += (s, e) =>
                {
                    editor.Controls.Find("IPAddress", true)[0].Text = args[0];
                    Console.Write(form.Save(SaveOption.Save) ? "saved; " : "refused; ");
                    Console.WriteLine("stored IP address: " + ((VideoEdge4VideoServer)store.FindObject(typeof(VideoEdge4VideoServer), server.ObjectID)).IPAddress);
                    form.Close();
                };
            Application.Run(form);
            return 0;
        }
    }
}
