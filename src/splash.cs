/*
 * Shows a splash window on its own thread while the main window reads the OPS and ICD catalogue
 * files, builds their classification trees and hands them to the classification control. When
 * loading is done, the main window closes the splash and takes focus. The splash thread stores its
 * form in a static field, which the constructor polls before closing it through Invoke. An About
 * form is defined alongside and takes its background image from the same embedded "Images"
 * resources.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;

   public class About : Form {
	
   	public About() {
   		ResourceManager resources = new ResourceManager("Images", Assembly.GetExecutingAssembly());
   		this.Size = new Size(540, 346);
   		this.StartPosition = FormStartPosition.CenterScreen;
   		this.BackgroundImage = (Image)resources.GetObject("About");
   		this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
   		this.ShowInTaskbar = false;
   		this.Text = "Über...";
   	}
   	
   }

   class Splash : Form {
	
   	public Splash() {
   		this.Text = "ICD/OPS Browser";
   		this.Size = new Size(268, 346);
   		this.StartPosition = FormStartPosition.CenterScreen;
   		this.FormBorderStyle = FormBorderStyle.None;
   		this.BackColor = Color.White;
   		ResourceManager resources = new ResourceManager("Images", Assembly.GetExecutingAssembly());
   		this.BackgroundImage = (Image)resources.GetObject("Logo");
   	}

   }

   class MainForm : Form {
      
   	/// <summary>
   	/// Written by the splash thread and read by the constructor's wait loop; it stays null until
   	/// that thread has created the form.
   	/// </summary>
   	private static Splash SplashScreen = null;
   	
   	public MainForm() {
   		ThreadStart threadstart = new ThreadStart(StartSplashScreen);
   		Thread thread = new Thread(threadstart);
   		// A background thread: a failed load must not keep the process alive after Main returns.
   		thread.IsBackground = true;
   		thread.Start();
   		
   		ResourceManager resources = new ResourceManager("Images", Assembly.GetExecutingAssembly());
   		this.Icon = (Icon)resources.GetObject("Icon");
   		this.Text = "myDRG ICD/OPS Browser 0.1 Beta - von Max Mustermann";
   		
   		Draveza.Drg.OperationenSchluessel.OpsKlassifikationReader   opsReader;
   		Draveza.Drg.DiagnosenSchluessel.IcdKlassifikationReader     icdReader;
   		// The catalogues are read from the program folder, not from the working directory.
   		opsReader = new Draveza.Drg.OperationenSchluessel.OpsKlassifikationReader( System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "daten\\OPS301.daten") );
   		icdReader = new Draveza.Drg.DiagnosenSchluessel.IcdKlassifikationReader( System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "daten\\ICD10.daten") );
   		
   		Draveza.Windows.Forms.DrgKlassifikationenControl   klassifikationenControl;
   		klassifikationenControl = new Draveza.Windows.Forms.DrgKlassifikationenControl(this);
   		klassifikationenControl.Dock = DockStyle.Fill;
   		this.Controls.Add(klassifikationenControl);
   		this.Controls.Add(klassifikationenControl.CreateMenu());
   		klassifikationenControl.ShowContent();
         
         this.Size = new Size(800, 600);
         
         // Reading the readers' properties builds the trees, which is the slow part covered by the
         // splash screen.
         klassifikationenControl.AddKlassifikationQuelle(opsReader.OpsKlassifikation, "OPS 301");
         klassifikationenControl.AddKlassifikationQuelle(icdReader.IcdKlassifikation, "ICD 10");
   
   		// The splash form lives on another thread: wait until it exists, then close it there.
   		while (SplashScreen == null || !SplashScreen.IsHandleCreated) Thread.Sleep(10);
   		// Invoke marshals Close onto the splash thread, because the form must be closed on the
   		// thread that created its handle.
   		SplashScreen.Invoke(new MethodInvoker(SplashScreen.Close));
   		this.Focus();
   	}

   	private static void StartSplashScreen() {
   		SplashScreen = new Splash();
   		// ShowDialog runs a modal message loop on the splash thread and blocks there until Close
   		// arrives through Invoke; the thread then ends.
   		SplashScreen.ShowDialog();
   	}
   	
   	public static void Main(string[] args) {
   		try {
   			// The whole constructor, catalogue loading included, runs before Application.Run
   			// receives the form, so the main window appears only after loading.
   			Application.Run(new MainForm());
   		} catch (Exception e) {
   			// An exception from the constructor, such as an unreadable catalogue file, ends here
   			// as a message box, and Main then returns.
   			MessageBox.Show(e.Message);
   		}
   	}
   }
