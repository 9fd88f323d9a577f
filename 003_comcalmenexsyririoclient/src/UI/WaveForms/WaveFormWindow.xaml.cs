/*
 * Debug and maintenance window for a device reached through EvroRel.USBInterface. The constructor
 * splits three stored service URLs into host and port text boxes, and ServerAddrChangeButton_Click
 * later rebuilds the edited URLs, writes them to SQLite and restarts the client.
 * GetSensorData_Click fetches per-channel sensor data, prints it and sends it to the chart
 * controls. SaveAsImg_Click steps through the tabs to save JPEG snapshots and the printed text,
 * then uploads images on a worker through FakeNote_Update. Long device transfers run on background
 * threads kept in fields, report progress through the Dispatcher, toggle BusyIndicator, and are
 * aborted by Window_Closing; the other handlers make one synchronous device call and show the
 * result in a message box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

using System.Threading;
using Microsoft.Win32;
using com.calmenex.syririo.client.Common;
using System.Text.RegularExpressions;
using com.calmenex.syririo.client.Common.Enums;
using System.Data.SQLite;
using System.Windows.Documents;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO.Ports;

namespace com.calmenex.syririo.client.UI.WaveForms
{
      /// <summary>
      /// WaveFormWindow.xaml 的交互逻辑
      /// </summary>
      public partial class WaveFormWindow :Window
      {
            /// <summary>
            /// Shared log4net logger looked up by name; in this window it records only exceptions
            /// thrown during a device software update.
            /// </summary>
            private static readonly log4net.ILog log =
                        log4net.LogManager.GetLogger("syririoLogger");
            /// <summary>
            /// Worker for the advertisement picture download, kept in a field so Window_Closing can
            /// abort it if it is still running when the window closes.
            /// </summary>
            private Thread advSend;
            /// <summary>
            /// Worker for the voice package download started by btnUpdateVoice_Click, kept for the
            /// same abort in Window_Closing.
            /// </summary>
            private Thread voiceSend;

            /// <summary>
            /// Worker started by btnBeginUpdate_Click; each new click replaces this reference, so
            /// Window_Closing can only abort the most recently started update thread.
            /// </summary>
            private Thread devSoftUpdate;

            /// <summary>
            /// Host names as read from the stored parameters at construction;
            /// ServerAddrChangeButton_Click compares the text boxes with these to find out whether
            /// anything was edited.
            /// </summary>
            private string gServerAddr, gHeartBeatAddr, gFakeImagAddr;
            /// <summary>
            /// Ports from the same stored URLs, kept as strings so they compare directly with the
            /// text box contents.
            /// </summary>
            private string gServerPort, gHeartBeatPort, gFakeImagPort;
            /// <summary>
            /// Each stored URL split on '/': index 0 is the scheme, index 1 the empty piece between
            /// the two slashes, index 2 host:port, and index 3 onward the path, which the rebuild
            /// reuses unchanged.
            /// </summary>
            private string[] serverUrl, heartBeatUrl, fakeImagUrl;

            /// <summary>
            /// Positions the window relative to the caller's top-left corner, loads the three
            /// service URLs into editable host and port boxes, and sets up the serial port picker
            /// for the current upgrade type.
            /// </summary>
            public WaveFormWindow ( double top, double left )
                  : base()
            {
                  // Must run first, because every named control used below (serverAddr,
                  // cbDevSoftType and the rest) is created here.
                  InitializeComponent();
                  // Centers the window vertically in a 672-pixel-high area that starts at top; for
                  // example a Height of 472 gives Top = top + 100.
                  Top = top + ( 672 - Height ) / 2;
                  // Centers horizontally in a 900-pixel-wide area; a Width of 700 gives Left =
                  // left + 100.
                  Left = left + ( 900 - Width ) / 2;

                  //取得服务器数据
                  string url = GlobalsVars.getSysParameter( SysParametersType.WEBSERVICE_URL );
                  string fakeUpLoadurl = GlobalsVars.getSysParameter( SysParametersType.WEBSERVICE_FAKENOTEUPLOAD_URL );
                  string heartBeaturl = GlobalsVars.getSysParameter( SysParametersType.HEARTBEAT_URL );

                  string[] u = url.Split( '/' );
                  string[] uhost = u[2].Split( ':' );
                  // The text boxes are what the user edits; the g-prefixed fields keep the loaded
                  // values for comparison.
                  serverAddr.Text = uhost[0];
                  serverPort.Text = uhost[1];
                  gServerAddr = uhost[0];
                  gServerPort = uhost[1];
                  // The whole segment array is kept so the path after host:port can be appended
                  // again when the URL is rebuilt.
                  serverUrl = u;

                  //伪版上传
                  u = fakeUpLoadurl.Split( '/' );
                  // Same parsing for the counterfeit-note upload URL, with the same explicit-port
                  // requirement.
                  uhost = u[2].Split( ':' );
                  fakeImagtAddr.Text = uhost[0];
                  fakeImagtPort.Text = uhost[1];
                  gFakeImagAddr = uhost[0];
                  gFakeImagPort = uhost[1];
                  // Kept for the rebuild in ServerAddrChangeButton_Click.
                  fakeImagUrl = u;

                  //心跳
                  u = heartBeaturl.Split( '/' );
                  // Same parsing for the heartbeat URL.
                  uhost = u[2].Split( ':' );
                  heartBeatAddr.Text = uhost[0];
                  heartBeatPort.Text = uhost[1];
                  gHeartBeatAddr = uhost[0];
                  gHeartBeatPort = uhost[1];
                  // Kept for the rebuild in ServerAddrChangeButton_Click.
                  heartBeatUrl = u;

                                    // 串口类型获取
                  int index = cbDevSoftType.SelectedIndex;
                  // Index 7 is the serial port device upgrade handled as case 7 in
                  // btnBeginUpdate_Click; here it reflects whatever initial selection the XAML
                  // gives, and cbDevSoftType_SelectionChanged keeps the picker in step afterwards.
                  if ( index == 7 )
                  {
                        // Snapshot of the serial ports present at this moment; ports attached
                        // later appear only when the selection changes again.
                        string[] ports = SerialPort.GetPortNames();
                        // WPF throws InvalidOperationException if ItemsSource is set while Items
                        // still holds entries, so the collection is emptied first.
                        cbDevSerialType.Items.Clear();
                        cbDevSerialType.ItemsSource = ports;
                        cbDevSerialType.Visibility = Visibility.Visible;
                  }
                  else
                        cbDevSerialType.Visibility = Visibility.Collapsed;
            }

            /// <summary>
            /// Reads every sensor channel from the device, prints each one to myDebugOutput, then
            /// routes its bytes to a chart chosen by ChannelType and, for most types, ChannelIndex.
            /// </summary>
            private void GetSensorData_Click ( object sender, RoutedEventArgs e )
            {
                  var infoList = EvroRel.USBInterface.GetPicParam();
                  // A null list means the read failed: the user gets a message and nothing is
                  // printed or plotted.
                  if ( infoList == null )
                  {
                        System.Windows.MessageBox.Show( ConvertUtils.GetResource( "WAVEFORM_GETSENSOR_FAIL" ), ConvertUtils.GetResource( "TITLE_INFORMATION" ), MessageBoxButton.OK,
                              MessageBoxImage.Information );
                        return;
                  }
                  foreach ( var info in infoList )
                  {
                        // Header line per channel: placeholders 0 to 2 are the type, index and
                        // count values, and 3 to 6 are localized labels, so the label order
                        // follows the resource strings.
                        myDebugOutput.AppendText( string.Format( "{3}：{0}，{4}：{1}，{5}：{2}{6}\r\n", info.ChannelType, info.ChannelIndex, info.ChannelCount ,ConvertUtils.GetResource( "WAVEFORM_CHANNEL" ), ConvertUtils.GetResource( "WAVEFORM_INDEX" ), ConvertUtils.GetResource( "WAVEFORM_COUNT" ), ConvertUtils.GetResource( "WAVEFORM_BYTE" ) ) );
                        // ChannelData is printed as a second line, followed by a blank line that
                        // separates channels in the saved text file.
                        myDebugOutput.AppendText( string.Format( "{0}\r\n\r\n", info.ChannelData ) );

                        // Type 0 and any type above 7 are printed but not plotted; within the
                        // grouped types an index with no matching case is also printed only.
                        switch ( info.ChannelType )
                        {

                              // Type 0 is text output only.
                              case 0:
                                    break;
                              case 1:
                                    // Type 1 treats each byte as a gap length: the sum gives the
                                    // array size, and a value of 100 is written at each running
                                    // offset.
                                    int allnum = 0;
                                    // Example: bytes {3, 5, 2} sum to 10, so data has 10 entries,
                                    // and the second loop writes 100 at offsets 0, 3 and 8.
                                    foreach ( byte b in info.byteChannelData )
                                    {
                                          allnum += b;
                                    }
                                    // An all-zero channel gives a sum of 0; nothing is allocated
                                    // or sent to the chart in that case.
                                    if ( allnum != 0 )
                                    {
                                          byte[] data = new byte[ allnum ];
                                          // allnum is reused as the running offset, which starts
                                          // again at 0.
                                          allnum = 0;
                                          foreach ( byte b in info.byteChannelData )
                                          {
                                                // The offset is written before the byte is added, so
                                                // it can reach data.Length only when the last bytes
                                                // are 0; for example {3, 0} gives offset 3 in a
                                                // 3-entry array, and this check skips it.
                                                if ( allnum < data.Length )
                                                      data[ allnum ] = 100;
                                                allnum += b;

                                          }
                                          safeLine.SetMyData( data );
                                    }
                                    break;
                              case 2:
                                    int i;
                                    // Type 2 spreads the channel out by 100 entries per element; a
                                    // ChannelCount of 0 or less plots nothing.
                                    if ( info.ChannelCount > 0 )
                                    {
                                          // Example: ChannelCount 3 gives 300 entries, all zero
                                          // except the values placed below.
                                          byte[] data = new byte[ info.ChannelCount * 100 ];
                                          for ( i = 0 ; i < info.byteChannelData.Length ; i++ )
                                          {
                                                // Each byte lands in the middle of its 100-entry
                                                // slot: element 0 at 50, element 1 at 150, element 2
                                                // at 250. Writes stay in range only while
                                                // byteChannelData.Length is no more than
                                                // ChannelCount.
                                                data[ i * 100 + 50 ] = info.byteChannelData[ i ];
                                          }
                                          Virtualmagnetic.SetMyData( data );
                                    }
                                    break;
                              case 3:
                                    // Type 3 has four charts, selected by ChannelIndex 1 to 4.
                                    switch ( info.ChannelIndex )
                                    {
                                          case 1:
                                                QualitativeMagnetic1.SetMyData( info.byteChannelData );
                                                break;
                                          case 2:
                                                QualitativeMagnetic2.SetMyData( info.byteChannelData );
                                                break;
                                          case 3:
                                                QualitativeMagnetic3.SetMyData( info.byteChannelData );
                                                break;
                                          case 4:
                                                QualitativeMagnetic4.SetMyData( info.byteChannelData );
                                                break;
                                    }
                                    break;
                              case 4:
                                    // Type 4 has eight charts, selected by ChannelIndex 1 to 8.
                                    switch ( info.ChannelIndex )
                                    {
                                          case 1:
                                                Infrare1.SetMyData( info.byteChannelData );
                                                break;
                                          case 2:
                                                Infrare2.SetMyData( info.byteChannelData );
                                                break;
                                          case 3:
                                                Infrare3.SetMyData( info.byteChannelData );
                                                break;
                                          case 4:
                                                Infrare4.SetMyData( info.byteChannelData );
                                                break;
                                          case 5:
                                                Infrare5.SetMyData( info.byteChannelData );
                                                break;
                                          case 6:
                                                Infrare6.SetMyData( info.byteChannelData );
                                                break;
                                          case 7:
                                                Infrare7.SetMyData( info.byteChannelData );
                                                break;
                                          case 8:
                                                Infrare8.SetMyData( info.byteChannelData );
                                                break;
                                    }
                                    break;
                              case 5:
                                    // Type 5 has two charts, selected by ChannelIndex 1 and 2.
                                    switch ( info.ChannelIndex )
                                    {
                                          case 1:
                                                Reflection1.SetMyData( info.byteChannelData );
                                                break;
                                          case 2:
                                                Reflection2.SetMyData( info.byteChannelData );
                                                break;
                                    }
                                    break;
                              case 6:
                                    // Type 6 has a single chart, so the index is not checked.
                                    Purple.SetMyData( info.byteChannelData );
                                    break;
                              case 7:
                                    // Type 7 has four charts, selected by ChannelIndex 1 to 4.
                                    switch ( info.ChannelIndex )
                                    {
                                          case 1:
                                                Fluorescence1.SetMyData( info.byteChannelData );
                                                break;
                                          case 2:
                                                Fluorescence2.SetMyData( info.byteChannelData );
                                                break;
                                          case 3:
                                                Fluorescence3.SetMyData( info.byteChannelData );
                                                break;
                                          case 4:
                                                Fluorescence4.SetMyData( info.byteChannelData );
                                                break;
                                    }
                                    break;
                        }
                  }
            }

            /// <summary>
            /// Asks for a folder, makes a timestamped subfolder, renders a JPEG of the window for
            /// every tab and sub-tab, writes the printed sensor text beside the images, then starts
            /// the background upload of selected images from that folder.
            /// </summary>
            private void SaveAsImg_Click ( object sender, RoutedEventArgs e )
            {
                  try
                  {
                        System.Windows.Forms.FolderBrowserDialog openFolder = new System.Windows.Forms.FolderBrowserDialog();
                        // Only Cancel returns early; any other dialog result goes on to use
                        // SelectedPath.
                        if ( openFolder.ShowDialog() == System.Windows.Forms.DialogResult.Cancel )
                              return;

                        // The subfolder name is the current local time as yyyyMMddHHmmss, 14
                        // digits, so two saves within the same second use the same folder and
                        // overwrite its files.
                        string pathString = string.Format( @"{0}\{1}", openFolder.SelectedPath, DateTime.Now.ToString( "yyyyMMddHHmmss" ) );
                        System.IO.Directory.CreateDirectory( pathString );

                        // One bitmap is reused for every image, sized 20 pixels narrower and 40
                        // pixels shorter than the window; at 96 DPI one pixel equals one
                        // device-independent unit.
                        RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap( (int)this.ActualWidth - 20, (int)this.ActualHeight - 40, 96d, 96d, System.Windows.Media.PixelFormats.Pbgra32 );

                        string fileName;
                        BitmapEncoder encoder;
                        int count = 0;
                        int i, j;
                        // Walks the seven top-level tabs; count is the number of images taken on
                        // the current tab.
                        for ( i = 0 ; i < 7 ; i++ )
                        {
                              mainTab.SelectedIndex = i;
                              // Tabs 2, 3, 4 and 6 hold 4, 8, 2 and 4 sub-tabs, and the others
                              // give one image each, so a full run writes 1+1+4+8+2+1+4 = 21 JPEG
                              // files.
                              switch ( i )
                              {
                                    case 2:
                                          count = 4;
                                          break;
                                    case 3:
                                          count = 8;
                                          break;
                                    case 4:
                                          count = 2;
                                          break;
                                    case 6:
                                          count = 4;
                                          break;
                                    default:
                                          count = 1;
                                          break;
                              }
                              for ( j = 0 ; j < count ; j++ )
                              {
                                          // For a tab with more than one image, its content must
                                          // be a TabControl; otherwise the cast gives null, the
                                          // next access throws, and the catch below shows the
                                          // failure message.
                                          if ( count > 1 )
                                          {
                                                ( ( mainTab.SelectedItem as TabItem ).Content as TabControl ).SelectedIndex = j;
                                                // File names use the localized tab name and, when
                                                // there are sub-tabs, the localized sub-tab name, so
                                                // Consts.WAVEFORM_INDEX needs at least eight entries
                                                // for the 8-sub-tab tab.
                                                fileName = string.Format( @"{0}\{1}_{2}.jpg", pathString, ConvertUtils.GetResource( Consts.WAVEFORM_NAME[ i ] ), ConvertUtils.GetResource( Consts.WAVEFORM_INDEX[ j ] ) );
                                          }
                                          else
                                          {
                                                // A tab without sub-tabs is saved under its name
                                                // alone.
                                                fileName = string.Format( @"{0}\{1}.jpg", pathString, ConvertUtils.GetResource( Consts.WAVEFORM_NAME[ i ] ) );
                                          }
                                          // Processes pending window messages so the selection
                                          // changes just made are handled before the window is
                                          // rendered.
                                          System.Windows.Forms.Application.DoEvents();

                                          // Draws the whole window onto the shared bitmap; the
                                          // frame below is created from what is drawn at this
                                          // point.
                                          renderTargetBitmap.Render( this );

                                          string extension = System.IO.Path.GetExtension( fileName ).ToLower();

                                          // A new encoder is needed for each file, because a WPF
                                          // BitmapEncoder can be saved only once.
                                          encoder = new JpegBitmapEncoder();

                                          encoder.Frames.Add( BitmapFrame.Create( renderTargetBitmap ) );

                                          // File.Create overwrites an existing file with the same
                                          // name.
                                          using ( Stream stm = File.Create( fileName ) )
                                          {
                                                encoder.Save( stm );
                                          }
                                    
                              }
                        }
                        //*传感器数据保存txt
                        using ( FileStream fs = new FileStream( string.Format( @"{0}\传感器数据.txt", pathString ), FileMode.Create ) )
                        {
                              // The text in myDebugOutput, built by GetSensorData_Click, is saved
                              // as a text file in the same folder; if no data was fetched the file
                              // is empty.
                              using ( StreamWriter sw = new StreamWriter( fs ) )
                              {
                                    sw.Write( myDebugOutput.Text );

                              }
                        }
                        //*上传
                        Thread pUploadThread = new Thread( FakeNote_Update );
                        // A background thread does not keep the process running if the application
                        // shuts down during the upload.
                        pUploadThread.IsBackground = true;
                        // The folder is passed as the thread's object argument; FakeNote_Update
                        // casts it back to string.
                        pUploadThread.Start( pathString );
                        
                        // BusyIndicator.IsBusy is turned off again by FakeNote_Update through the
                        // Dispatcher once all uploads have finished.
                        this.BusyIndicator.IsBusy = true;

                  }
                  catch ( Exception ex )
                  {

                        // An exception from the dialog, rendering, file writing or thread start
                        // shows one generic message; files written before the failure stay on
                        // disk, and no upload starts.
                        System.Windows.MessageBox.Show( ConvertUtils.GetResource( "WAVEFORM_GETIMG_FAIL" ), ConvertUtils.GetResource( "TITLE_INFORMATION" ), MessageBoxButton.OK,
                              MessageBoxImage.Information );
                  }
            }
            /*伪版上传*/
            private void FakeNote_Update ( object path )
            {
                  // Runs on the upload worker. For each of four names from Consts.FAKENOTENAME it
                  // builds a .jpg path in the given folder and sends it with the matching code
                  // from Consts.FAKENOT_IMAGECODE, showing progress in the busy indicator.
                  string filePath;
                  for ( int i = 0 ; i < 4 ; i++ )
                  {
                        filePath = string.Format( @"{0}\{1}.jpg", (string)path, ConvertUtils.GetResource( Consts.FAKENOTENAME[ i ] ) );
                        // PUpload returns a sequence of counts, and iterating it drives the
                        // upload; each value yielded is shown as progress for the current image.
                        foreach ( int count in EvroRel.USBInterface.PUpload( filePath, Consts.FAKENOT_IMAGECODE[ i ] ) )
                        {
                              // Invoke waits until the UI thread has run the lambda, so the i it
                              // reads is still the current loop value.
                              this.Dispatcher.Invoke( new Action( () =>
                              {
                                    // (i + 1) gives a 1-based image number, for example "2" while
                                    // the second image is sent, next to the count reported for it.
                                    this.BusyIndicator.BusyContent = String.Format( ConvertUtils.GetResource( "READIMAGE_WAITINGMESSAGE" ), (i + 1), count );
                              } ) );

                        }
                  }
                  // Runs after all four images have been sent.
                  this.Dispatcher.Invoke( new Action( () =>
                  {
                        this.BusyIndicator.IsBusy = false;
                  } ) );
            }

//发送广告图片
            private void AdverSend_Click ( object sender, RoutedEventArgs e )
            {
                  // Lets the user pick one or more .bmp files and sends them all to the device as
                  // picture advertisements on a worker thread.
                  OpenFileDialog openFileDialog1 = new OpenFileDialog();
                  openFileDialog1.Multiselect = true;
                  openFileDialog1.Title = "选择要下发的广告图片";
                  openFileDialog1.Filter = "文件(.bmp)|*.bmp";
                  // ShowDialog returns bool?; only an explicit false (cancel) returns here.
                  if ( openFileDialog1.ShowDialog() == false )
                  {
                        return;
                  }

                  // The selected names are copied into a list that the worker thread captures.
                  List<string> fileList = new List<string>();
                  foreach ( string file in openFileDialog1.FileNames )
                  {
                        fileList.Add( file );
                  }
                  // The worker makes a single issuePicAdver call with the whole list; the bool it
                  // returns chooses the success or failure message.
                  advSend = new Thread( delegate ()
                  {
                        if ( EvroRel.USBInterface.issuePicAdver( fileList ) )
                        {
                              // BusyIndicator and MessageBox belong to the UI thread, so both
                              // results are marshalled back through Dispatcher.Invoke.
                              this.Dispatcher.Invoke( new Action( () =>
                              {
                                    BusyIndicator.IsBusy = false;
                                    System.Windows.MessageBox.Show( "图片广告下发成功" );
                              } ), null );
                        }
                        else
                        {
                              this.Dispatcher.Invoke( new Action( () =>
                              {
                                    BusyIndicator.IsBusy = false;
                                    System.Windows.MessageBox.Show( "下发失败" );
                              } ), null );
                        }
                  } );

                  advSend.IsBackground = true;
                  advSend.Start();
                  // The worker clears the busy flag through Dispatcher.Invoke, which can only run
                  // on the UI thread after this handler returns, so this later line cannot
                  // overwrite that clear.
                  this.BusyIndicator.IsBusy = true;

            }

//展示广告图片
            private void ShowAdver_Click ( object sender, RoutedEventArgs e )
            {
                  // Asks the device to show the downloaded advertisement pictures; the result of
                  // the call is not checked.
                  EvroRel.USBInterface.ShowPicAdver( ); 
            }

//增加黑名单
            private void btnAddBlackList_Click ( object sender, RoutedEventArgs e )
            {
                  // Adds one serial number to the device blacklist after local validation.
                  String serialNO = txtAddBlackList.Text;
                  // Anchored pattern: exactly ten ASCII letters or digits, so "AB12345678" passes
                  // while nine characters, eleven characters or a space fail.
                  Regex reg = new Regex( @"^[0-9A-Za-z]{10}$" );
                  if ( !reg.IsMatch( serialNO ) )
                  {
                        System.Windows.MessageBox.Show( "冠字号不符合要求" );
                        return;
                  }

                  int d;
                  // The number is upper-cased before it is sent, so "ab12345678" is stored as
                  // "AB12345678"; the out value d is not used.
                  if ( EvroRel.USBInterface.AddBlackList( serialNO.ToUpper(), out d ) )
                  {
                        System.Windows.MessageBox.Show( "添加成功" );
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "添加失败" );
                  }

            }
//删除指定冠字号
            private void btnDelBlackNo_Click ( object sender, RoutedEventArgs e )
            {
                  // Removes one serial number from the blacklist, using the same ten-character
                  // check and upper-casing as the add handler.
                  String serialNO = txtDelBlackNo.Text;
                  Regex reg = new Regex( @"^[0-9A-Za-z]{10}$" );
                  if ( !reg.IsMatch( serialNO ) )
                  {
                        System.Windows.MessageBox.Show( "冠字号不符合要求" );
                        return;
                  }
                  if ( EvroRel.USBInterface.DeleteAppointBlack( serialNO.ToUpper() ) )
                  {
                        System.Windows.MessageBox.Show( "删除成功" );
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "删除失败" );
                  }
            }
//查询黑名单个数
            private void btnCountBlackNum_Click ( object sender, RoutedEventArgs e )
            {
                  int d;
                  // On success the device's blacklist count is shown; on failure the box is
                  // cleared so an old count is not left on screen.
                  if ( EvroRel.USBInterface.GetTltalBlackCount( out d ) )
                  {
                        txtCountBlackNum.Text = d.ToString();
                        System.Windows.MessageBox.Show( "查询成功" );
                  }
                  else
                  {
                        txtCountBlackNum.Text = string.Empty;
                        System.Windows.MessageBox.Show( "查询失败" );
                  }
            }
//清空黑名单
            private void btnBlankBlackList_Click ( object sender, RoutedEventArgs e )
            {
                  // Clears the whole blacklist on the device with no confirmation prompt.
                  if ( EvroRel.USBInterface.TDeleteblacklist() )
                  {
                        System.Windows.MessageBox.Show( "清空成功" );
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "清空失败" );
                  }

            }
//取回指定冠字号
            private void btnGetBlackNo_Click ( object sender, RoutedEventArgs e )
            {
                  // Reads back the blacklist entry at the position typed by the user.
                  int n;
                  // TryParse also accepts negative numbers and zero; the value is passed to the
                  // device unchanged, and non-numeric text gets the invalid-number message.
                  if(int.TryParse(txtGetBlackNo.Text,out n))
                  {
                  String blackNo;
                  if ( EvroRel.USBInterface.Getblacklist( n, out blackNo ) )
                  {
                        txtGetBlackName.Text = blackNo;
                        System.Windows.MessageBox.Show( "查询成功" );
                  }
                  else
                  {
                        // A failed lookup clears the result box.
                        txtGetBlackName.Text = string.Empty;
                        System.Windows.MessageBox.Show( "查询失败" );
                  }
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "数值不正确" );
                  }
            }
//增加流通黑名单
            private void btnTDAddBlackList_Click ( object sender, RoutedEventArgs e )
            {
                  // Adds a serial number to the second, circulation blacklist, with the same
                  // ten-character check and upper-casing as btnAddBlackList_Click; d is not used.
                  String serialNO = txtTDAddBlackList.Text;
                  Regex reg = new Regex( @"^[0-9A-Za-z]{10}$" );
                  if ( !reg.IsMatch( serialNO ) )
                  {
                        System.Windows.MessageBox.Show( "冠字号不符合要求" );
                        return;
                  }
                  int d;
                  if ( EvroRel.USBInterface.trendsAddBlackList( serialNO.ToUpper(), out d ) )
                  {
                        System.Windows.MessageBox.Show( "添加成功" );
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "添加失败" );
                  }
            }
//删除指定流通黑名单冠字号
            private void btnTDDelBlackNo_Click ( object sender, RoutedEventArgs e )
            {
                  // This handler makes no device call; it only tells the user that deleting from
                  // this list is not supported.
                  System.Windows.MessageBox.Show( "没有该功能" );
            }
//查询流通黑名单个数
            private void btnTDCountBlackNum_Click ( object sender, RoutedEventArgs e )
            {
                  int n;
                  // Same count query as btnCountBlackNum_Click, made against the circulation
                  // blacklist.
                  if ( EvroRel.USBInterface.trendsGetTltalBlackCount( out n ) )
                  {
                        txtTDCountBlackNum.Text = n.ToString();
                        System.Windows.MessageBox.Show( "查询成功" );
                  }
                  else
                  {
                        txtTDCountBlackNum.Text = string.Empty;
                        System.Windows.MessageBox.Show( "查询失败" );
                  }
            }
//清空流通黑名单
            private void btnTDBlankBlackList_Click ( object sender, RoutedEventArgs e )
            {
                  // Clears the whole circulation blacklist with no confirmation.
                  if ( EvroRel.USBInterface.trendsTDeleteblacklist() )
                  {
                        System.Windows.MessageBox.Show( "清空成功" );
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "清空失败" );
                  }
            }
//取回指定流通黑名单冠字号
            private void btnTDGetBlackNo_Click ( object sender, RoutedEventArgs e )
            {
                  // Same index lookup as btnGetBlackNo_Click, made against the circulation
                  // blacklist.
                  int n;
                  if ( int.TryParse( txtTDGetBlackNo.Text, out n ) )
                  {
                        String tdblackNo;
                        if ( EvroRel.USBInterface.trendsGetblacklist( n, out tdblackNo ) )
                        {
                              txtTDGetBlackName.Text = tdblackNo;
                              System.Windows.MessageBox.Show( "查询成功" );
                        }
                        else
                        {
                              txtTDGetBlackName.Text = string.Empty;
                              System.Windows.MessageBox.Show( "查询失败" );
                        }
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "数值不正确" );
                  }

            }

            /// <summary>
            /// Aborts any of the three tracked worker threads that is still running and clears the
            /// busy indicator; e.Cancel is never set, so the window always closes.
            /// </summary>
            private void Window_Closing ( object sender, CancelEventArgs e )
            {
                  // Each field stays null until its feature has been used once, so it is
                  // null-checked before IsAlive.
                  if ( advSend != null )
                  {
                        if ( advSend.IsAlive )
                        {
                              // Thread.Abort raises ThreadAbortException inside the worker, which
                              // ends its device transfer loop partway through.
                              advSend.Abort();
                              BusyIndicator.IsBusy = false;
                        }
                  }
                  if ( voiceSend != null )
                  {
                        if ( voiceSend.IsAlive )
                        {
                              voiceSend.Abort();
                              BusyIndicator.IsBusy = false;
                        }
                  }
                  if ( devSoftUpdate != null )
                  {
                        if ( devSoftUpdate.IsAlive )
                        {
                              devSoftUpdate.Abort();
                              BusyIndicator.IsBusy = false;
                        }
                  }
            }
// 时间同步
            private void TimeAsyn_Click ( object sender, RoutedEventArgs e )
            {
                  // The local time is read once and its six parts are sent to the device
                  // separately.
                  DateTime nowDateTime = DateTime.Now;

                  if ( EvroRel.USBInterface.timeAsyn( nowDateTime.Year, nowDateTime.Month, nowDateTime.Day, nowDateTime.Hour, nowDateTime.Minute, nowDateTime.Second ) )
                  {
                        // The text box shows DateTime.Now read again, which can differ from the
                        // time sent if the device call crosses a second boundary.
                        txtTimeAsyn.Text = DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss" );
                        System.Windows.MessageBox.Show( "成功" );
                  }
                  else
                  {
                        txtTimeAsyn.Text = string.Empty;
                        System.Windows.MessageBox.Show( "失败" );
                  }

            }

            private void txtAdverSend_Click ( object sender, RoutedEventArgs e )
            {
                  // Empty or null text is rejected before any device call and reported as a
                  // failure.
                  string nowText = txtAdver.Text;
                  if ( nowText == null || nowText == string.Empty )
                  {
                        System.Windows.MessageBox.Show( "失败" );
                        return;

                  }
                  if ( EvroRel.USBInterface.Issueadvertising( nowText ) )
                  {
                        System.Windows.MessageBox.Show( "成功" );
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "失败" );
                  }
            }

            private void getCurrencyType_Click ( object sender, RoutedEventArgs e )
            {
                  // A null array means the read failed.
                  byte[] nowByte = EvroRel.USBInterface.getCurrencyType();
                  if ( nowByte == null )
                  {

                        System.Windows.MessageBox.Show( "失败" );
                        return;
                  }
                  StringBuilder tb = new StringBuilder();
                  foreach ( byte nb in nowByte )
                  {
                        // Each byte is written in decimal followed by a comma, so {1, 2, 3} is
                        // shown as "1,2,3,".
                        tb.Append( nb.ToString() + "," );

                  }
                  System.Windows.MessageBox.Show( tb.ToString() );
            }

            private void getCurrencyTypeSwitch_Click ( object sender, RoutedEventArgs e )
            {
                  // Same read and display as getCurrencyType_Click, for the currency type switch
                  // settings.
                  byte[] nowByte = EvroRel.USBInterface.getCurrencyTypeSwitch();
                  if ( nowByte == null )
                  {

                        System.Windows.MessageBox.Show( "失败" );
                        return;
                  }
                  StringBuilder tb = new StringBuilder();
                  foreach ( byte nb in nowByte )
                  {
                        tb.Append( nb.ToString() + "," );

                  }
                  System.Windows.MessageBox.Show( tb.ToString() );
            }

            private void turnOn_Click ( object sender, RoutedEventArgs e )
            {
                  int i;
                  // The typed number is passed to turnSwitch with true; the call's result is not
                  // checked, so a success shows no message and only a parse failure is reported.
                  if ( int.TryParse( txtTurnOn.Text, out i ) )
                  {
                        EvroRel.USBInterface.turnSwitch( true, i );
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "失败" );
                        return;
                  }
            }

            private void turnOff_Click ( object sender, RoutedEventArgs e )
            {
                  int i;
                  // Same as turnOn_Click with false.
                  if ( int.TryParse( txtTurnOff.Text, out i ) )
                  {
                        EvroRel.USBInterface.turnSwitch( false, i );
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "失败" );
                        return;
                  }
            }

            private void btnUpdateVoice_Click ( object sender, RoutedEventArgs e )
            {
                  // Several files can be selected, but only FileName, the first selection, is
                  // sent.
                  OpenFileDialog openFileDialog1 = new OpenFileDialog();
                  openFileDialog1.Multiselect = true;
                  openFileDialog1.Title = "选择要下发的语音包";
                  openFileDialog1.Filter = "文件(.bin)|*.bin";
                  if ( openFileDialog1.ShowDialog() == false )
                  {
                        return;
                  }
                  string url = openFileDialog1.FileName;

                  // Progress bar reset before the worker starts.
                  this.pgbUpdateVoice.Value = 0;

                  voiceSend = new Thread( delegate ()
                  {
                        // updateVoice yields progress values, each shown directly on
                        // pgbUpdateVoice; iterating the sequence is what performs the download.
                        foreach ( int pro in EvroRel.USBInterface.updateVoice( url ) )
                        {
                              this.Dispatcher.Invoke( new Action( () =>
                              {
                                    this.pgbUpdateVoice.Value = pro;
                              } ), null );
                        }

                        // After the sequence ends, the UI thread reads GetLastResult to decide
                        // between the completed and failed messages.
                        this.Dispatcher.BeginInvoke( new Action( () =>
                        {
                              BusyIndicator.IsBusy = false;
                              if ( EvroRel.USBInterface.GetLastResult )
                              {
                                    System.Windows.MessageBox.Show( "下发完成" );
                              }
                              else
                                    System.Windows.MessageBox.Show( "下发失败" );
                        } ), null );
                  } );
                  voiceSend.IsBackground = true;
                  voiceSend.Start();
                  this.BusyIndicator.IsBusy = true;
            }

            //进入RGB模式
            private void btninRGBmode_Click ( object sender, RoutedEventArgs e )
            {
                  // Passing true switches the device into RGB mode; false in the next handler
                  // switches it back.
                  if ( EvroRel.USBInterface.inRGBmode( true ) )
                  {
                        System.Windows.MessageBox.Show( "成功" );
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "失败" );
                  }
            }

            //退出RGB模式
            private void btnoutRGBmode_Click ( object sender, RoutedEventArgs e )
            {
                  if ( EvroRel.USBInterface.inRGBmode( false ) )
                  {
                        System.Windows.MessageBox.Show( "成功" );
                  }
                  else
                  {
                        System.Windows.MessageBox.Show( "失败" );
                  }
            }

            //获取RGB图片
            private void btngetRGB_Click ( object sender, RoutedEventArgs e )
            {
                  System.Windows.Forms.FolderBrowserDialog openFolder = new System.Windows.Forms.FolderBrowserDialog();
                  // Any result other than OK returns without doing anything.
                  if ( openFolder.ShowDialog() != System.Windows.Forms.DialogResult.OK )
                        return;
                  String  pathString = openFolder.SelectedPath;
                  BusyIndicator.IsBusy = true;

                  String fileNameA = string.Format( @"{0}\{1}_A.bmp", pathString, DateTime.Now.ToString( "yyyyMMddHHmmss" ) );
                  String fileNameB = string.Format( @"{0}\{1}_B.bmp", pathString, DateTime.Now.ToString( "yyyyMMddHHmmss" ) );
            }

            private void btnVirtualBoard_Click ( object sender, RoutedEventArgs e )
            {
                  // ShowDialog blocks this handler until the debug dialog is closed.
                  virtualBoardDebug p=new virtualBoardDebug();
                  p.ShowDialog();
            }

            //*查询当前语音包语种
            private void btnLanguageQuery_Click ( object sender, RoutedEventArgs e )
            {
                  // The language code the device returns is shown as a plain number.
                  int n=EvroRel.USBInterface.queryUsingLanguage();
                 
                        txtLanguageQuery.Text= n.ToString();
                  

            }

            //*伪版提示报警
            private void btnFakeNoteTip_Click ( object sender, RoutedEventArgs e )
            {
                  // Only a failure is reported; a successful alarm shows no message.
                  if ( !EvroRel.USBInterface.fakeNoteTip() )
                        System.Windows.MessageBox.Show( "失败" );
            }

            //*蜂鸣器报警
            private void btnBeep_Click ( object sender, RoutedEventArgs e )
            {
                  // Triggers the device buzzer; there is no result to check.
                  EvroRel.USBInterface.beep();
            }
            /// <summary>
            /// 设备点击选择升级文件
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnDevSoftUpdate_Click ( object sender, RoutedEventArgs e )
            {
                  // Only chooses the file and stores its path in tbDevSoftPath;
                  // btnBeginUpdate_Click reads that box to start the actual upgrade.
                  OpenFileDialog openFileDialog1 = new OpenFileDialog();
                  openFileDialog1.Multiselect = true;
                  openFileDialog1.Title = "选择要下发的程序文件";
                  // One filter accepts all four program file extensions.
                  openFileDialog1.Filter = "程序文件|*.bin;*.xh;*.res;*.hex";
                  if ( openFileDialog1.ShowDialog() == false )
                  {
                        return;
                  }
                  // Only the first selected file is kept.
                  tbDevSoftPath.Text = openFileDialog1.FileName;
            }

            /// <summary>
            /// 开始升级
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnBeginUpdate_Click ( object sender, RoutedEventArgs e )
            {
                  // Set inside the worker for the upgrade types that have a version record; it
                  // stays empty for types 3 and 4, so no record is deleted after those.
                  string versiontype = "";
                  string url = tbDevSoftPath.Text;
                  // -1 means no upgrade type is selected; indexes 0 to 7 match the cases in the
                  // worker below.
                  int type = cbDevSoftType.SelectedIndex;
                  if ( type == -1 )
                  {
                        System.Windows.MessageBox.Show( "请选择升级种类" );
                        return;
                  }

                  if ( url == "" )
                  {
                        System.Windows.MessageBox.Show( "请选择升级文件" );
                        return;
                  }

                  // cbDevSerialType is filled from a string array, so SelectedValue is a port name
                  // or null.
                  string port = (string)cbDevSerialType.SelectedValue;
                  // Only type 7, the serial port device upgrade, needs a port; the others ignore
                  // it.
                  if ( type == 7 )
                  {
                        if ( port == null || port.Trim().Length == 0 )
                        {
                              System.Windows.MessageBox.Show( "请选择串口" );
                              return;
                        }
                  }


                  this.pgbDevSoftUpdateProg.Value = 0;

                  // The worker captures type, url and port as they were when the button was
                  // clicked, so later UI changes do not affect a running upgrade.
                  devSoftUpdate = new Thread( delegate ()
                  {
                        try
                        {
                              switch ( type )
                              {
                                    case 0: //固件升级
                                          {
                                                // The code is passed to deleteUpdateInfo after a
                                                // successful upgrade.
                                                versiontype = "C0004";
                                                // The second argument of UpdateClient selects the
                                                // upgrade mode: 2 for firmware here, 1 for program,
                                                // 3 for static library and 4 for receiver board in
                                                // the cases that follow.
                                                foreach ( int pro in EvroRel.USBInterface.UpdateClient( url, 2 ) )
                                                {
                                                      this.Dispatcher.Invoke( new Action( () =>
                                                      {
                                                            // Progress above 100 is folded back into the bar's
                                                            // range: 150 shows as 50 and 100 shows as 100, so a
                                                            // second stage of 101 to 200 starts the bar again.
                                                            this.pgbDevSoftUpdateProg.Value = pro > 100 ? pro - 100 : pro;
                                                      } ), null );
                                                }
                                          }
                                          break;
                                    case 1: //程序升级
                                          {
                                                versiontype = "C0005";
                                                foreach ( int pro in EvroRel.USBInterface.UpdateClient( url, 1 ) )
                                                {
                                                      this.Dispatcher.Invoke( new Action( () =>
                                                      {
                                                            this.pgbDevSoftUpdateProg.Value = pro > 100 ? pro - 100 : pro;
                                                      } ), null );
                                                }
                                          }
                                          break;
                                    case 2: //静态库升级
                                          {
                                                versiontype = "C0003";
                                                foreach ( int pro in EvroRel.USBInterface.UpdateClient( url, 3 ) )
                                                {
                                                      this.Dispatcher.Invoke( new Action( () =>
                                                      {
                                                            this.pgbDevSoftUpdateProg.Value = pro > 100 ? pro - 100 : pro;
                                                      } ), null );
                                                }
                                          }
                                          break;
                                    case 3: //接收板升级
                                          {
                                                // The receiver board case sets no version code, so a
                                                // successful run deletes nothing.
                                                foreach ( int pro in EvroRel.USBInterface.UpdateClient( url, 4 ) )
                                                {
                                                      this.Dispatcher.Invoke( new Action( () =>
                                                      {
                                                            this.pgbDevSoftUpdateProg.Value = pro > 100 ? pro - 100 : pro;
                                                      } ), null );
                                                }
                                          }
                                          break;
                                    case 4: //语音文件升级
                                          {
                                                // The voice file case uses updateVoice, whose values
                                                // are shown without folding, and sets no version
                                                // code.
                                                foreach ( int pro in EvroRel.USBInterface.updateVoice( url ) )
                                                {
                                                      this.Dispatcher.Invoke( new Action( () =>
                                                      {
                                                            this.pgbDevSoftUpdateProg.Value = pro;
                                                      } ), null );
                                                }
                                          }
                                          break;
                                    case 5: //B型下发
                                          {
                                                versiontype = "C000B";
                                                // B-type upgrade through a separate call, with the
                                                // same folding of progress above 100.
                                                foreach ( int pro in EvroRel.USBInterface.UpdateBtypeClient( url ) )
                                                {
                                                      this.Dispatcher.Invoke( new Action( () =>
                                                      {
                                                            pgbDevSoftUpdateProg.Value = pro > 100 ? pro - 100 : pro;
                                                      } ), null );
                                                }
                                          }
                                          break;
                                    case 6: //B型旧版下发
                                          {
                                                versiontype = "C000B";
                                                // This message box is shown from the worker thread
                                                // and blocks the upgrade until the user answers.
                                                MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(
                                                                ConvertUtils.GetResource( "SOFTWAREUPDATE_WROldBC_NOTIFY" ), ConvertUtils.GetResource( "TITLE_INFORMATION" ),
                                                                MessageBoxButton.OKCancel, MessageBoxImage.Asterisk );
                                                if ( messageBoxResult == MessageBoxResult.OK )
                                                {
                                                      foreach ( int pro in EvroRel.USBInterface.UpdateOldBtypeClient( url ) )
                                                      {
                                                            this.Dispatcher.Invoke( new Action( () =>
                                                            {
                                                                  pgbDevSoftUpdateProg.Value = pro > 100 ? pro - 100 : pro;
                                                            } ), null );
                                                      }
                                                }
                                                else
                                                {
                                                      // Cancelling clears the busy indicator, and the
                                                      // return skips the completion block below, so no
                                                      // result message appears.
                                                      this.Dispatcher.Invoke( new Action( () =>
                                                      {
                                                            this.BusyIndicator.IsBusy = false;
                                                      } ) );
                                                      return;
                                                }
                                          }
                                          break;
                                    case 7: //串口设备升级
                                          {
                                                versiontype = "C000D";
                                                // Steps shown to the user: turn the machine off,
                                                // press OK, turn it back on, enter upgrade mode, and
                                                // restart it when the upgrade is complete. The
                                                // worker waits on this box.
                                                MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(
                              "【升级步骤提示】" + Environment.NewLine + Environment.NewLine +
                              "第一步：关闭点验钞机电源；" + Environment.NewLine +
                              "第二步：点击【确定】按钮；" + Environment.NewLine +
                              "第三步：重新打开点验钞机电源；" + Environment.NewLine +
                              "第四步：进入升级模式；" + Environment.NewLine +
                              "第五步：升级完成后请重启点验钞机。",
                              ConvertUtils.GetResource( "TITLE_INFORMATION" ),
                              MessageBoxButton.OKCancel, MessageBoxImage.Asterisk );
                                                if ( messageBoxResult == MessageBoxResult.OK )
                                                {
                                                      // The chosen serial port is passed with the file
                                                      // path.
                                                      foreach ( int pro in EvroRel.USBInterface.UpdateZRBtypeClient( url, port ) )
                                                      {
                                                            this.Dispatcher.Invoke( new Action( () =>
                                                            {
                                                                  pgbDevSoftUpdateProg.Value = pro > 100 ? pro - 100 : pro;
                                                            } ), null );
                                                      }
                                                }
                                                else
                                                {
                                                      this.Dispatcher.Invoke( new Action( () =>
                                                      {
                                                            this.BusyIndicator.IsBusy = false;
                                                      } ) );
                                                      return;
                                                }
                                          }
                                          break;
                              }
                        }
                        catch ( Exception ex )
                        {
                              // Any exception during the transfer clears the busy indicator, is
                              // logged and is shown; the return skips the completion block, so no
                              // version record is deleted.
                              this.Dispatcher.BeginInvoke( new Action( () =>
                              {
                                    this.BusyIndicator.IsBusy = false;
                                    log.Error( "下发过程中发生错误：", ex );
                                    System.Windows.MessageBox.Show( "下发过程中发生错误:" + ex.Message);
                  
                              } ), null );
                              return;
                        }
                        // Runs only when the switch finished normally; GetLastResult is read after
                        // the whole progress sequence has been consumed.
                        this.Dispatcher.BeginInvoke( new Action( () =>
                        {
                              this.BusyIndicator.IsBusy = false;

                              if ( EvroRel.USBInterface.GetLastResult )
                              {
                                    // Only upgrade types that set a version code, namely 0, 1, 2,
                                    // 5, 6 and 7, delete the stored record.
                                    if ( versiontype != "" )
                                          deleteUpdateInfo(versiontype);
                                    System.Windows.MessageBox.Show( "下发完成" );
                              }
                              else
                                    System.Windows.MessageBox.Show( "下发失败" );
                        } ), null );
                  } );

                  devSoftUpdate.IsBackground = true;
                  devSoftUpdate.Start();
                  // As in the other handlers, the worker's clear of this flag can only run after
                  // this handler returns.
                  this.BusyIndicator.IsBusy = true;
            }

            /// <summary>
            /// 删除升级信息
            /// </summary>
            /// <param name="url"></param>
            private static void deleteUpdateInfo ( string url )
            {
                  // Deletes the stored version record for the given code. An exception from
                  // formatting or execution is caught and dropped, so the caller still shows its
                  // completion message.
                  string deleteSql;
                  try
                  {
                        // The code is placed into the SQL template with string.Format; callers
                        // pass only the fixed codes from btnBeginUpdate_Click.
                        deleteSql = string.Format( ConstsSQL.SQL_DELETE_VERSIONCONTROL, url );
                        SQLiteDBManager.ExecuteSql( deleteSql );
                  }
                  catch ( Exception ex )
                  {
                  }


            }

            /// <summary>
            /// If any host or port box differs from the value loaded at construction and the user
            /// confirms, rebuilds the three URLs, writes them to the parameter table and restarts
            /// the client.
            /// </summary>
            private void ServerAddrChangeButton_Click ( object sender, RoutedEventArgs e )
            {
                  string sqlstr = "";
                  ArrayList list = new ArrayList();
                  bool bChange = false;
                  //如果地址和端口有修改，提示并确认修改
                  if ( gServerAddr != serverAddr.Text || gServerPort != serverPort.Text ||
                        gHeartBeatAddr != heartBeatAddr.Text || gHeartBeatPort != heartBeatPort.Text ||
                        gFakeImagAddr != fakeImagtAddr.Text || gFakeImagPort != fakeImagtPort.Text )
                  {

                        // Shown only when one of the six boxes has changed; answering No leaves
                        // bChange false, so nothing is written.
                        MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(
                              ConvertUtils.GetResource( "SETTING_SAVE_SERVER_CHANGE" ), ConvertUtils.GetResource( "TITLE_INFORMATION" ),
                              MessageBoxButton.YesNo, MessageBoxImage.Asterisk );
                        if ( messageBoxResult == MessageBoxResult.Yes )
                        {
                              bChange = true;
                              string url;
                              url = serverUrl[ 0 ] + "//" + serverAddr.Text.Replace( "/", "" ) + ":" + serverPort.Text.Replace( "/", "" );
                              int i;
                              // Starting at index 3 keeps the original path segments after
                              // host:port.
                              for ( i = 3 ; i < serverUrl.Length ; i++ )
                              {
                                    url = url + "/" + serverUrl[ i ];
                              }

                              string fakeurl;
                              // Same rebuild for the counterfeit-note upload URL; all three URLs
                              // are rewritten even if only one changed.
                              fakeurl = fakeImagUrl[ 0 ] + "//" + fakeImagtAddr.Text.Replace( "/", "" ) + ":" + fakeImagtPort.Text.Replace( "/", "" );
                              for ( i = 3 ; i < fakeImagUrl.Length ; i++ )
                              {
                                    fakeurl = fakeurl + "/" + fakeImagUrl[ i ];
                              }

                              string heartBeaturl;
                              // Same rebuild for the heartbeat URL.
                              heartBeaturl = heartBeatUrl[ 0 ] + "//" + heartBeatAddr.Text.Replace( "/", "" ) + ":" + heartBeatPort.Text.Replace( "/", "" );
                              for ( i = 3 ; i < heartBeatUrl.Length ; i++ )
                              {
                                    heartBeaturl = heartBeaturl + "/" + heartBeatUrl[ i ];
                              }

                              // Single quotes are doubled so the URL stays valid inside the SQL
                              // string literal made by the template.
                              sqlstr = string.Format( ConstsSQL.SQL_UPDATE_PARAMETER, url.Replace( "'", "''" ), SysParametersType.WEBSERVICE_URL );
                              list.Add( sqlstr );
                              sqlstr = string.Format( ConstsSQL.SQL_UPDATE_PARAMETER, fakeurl.Replace( "'", "''" ), SysParametersType.WEBSERVICE_FAKENOTEUPLOAD_URL );
                              list.Add( sqlstr );
                              sqlstr = string.Format( ConstsSQL.SQL_UPDATE_PARAMETER, heartBeaturl.Replace( "'", "''" ), SysParametersType.HEARTBEAT_URL );
                              list.Add( sqlstr );
                        }
                  }

                  // Nothing is saved and the client keeps running if nothing changed or the user
                  // declined.
                  if ( bChange )
                  {
                        // The three update statements are passed to ExecuteSqlTran together,
                        // before the restart that loads the new values.
                        SQLiteDBManager.ExecuteSqlTran( list );
                        // The new URLs are read again only by the restarted client, which is why
                        // the application is restarted here.
                        RestartClient();
                  }
            }

            /// <summary>
            /// Saves the client's in-memory data, closes every window, shuts the application down
            /// and starts a new client process.
            /// </summary>
            private void RestartClient ()
            {
                  //*保存数据
                   GlobalValuesManager.insertMoneyInfoToDB();
                  // Saving happens before any window closes, while the data is still available.
                  GlobalValuesManager.SaveDuplicateData();
                  GlobalValuesManager.saveTodayTotal( GlobalsVars.ClientOpendDate );

                  // Removes the notify icon of the first MainWindow found before the windows are
                  // closed.
                  foreach ( Window w in Application.Current.Windows )
                  {
                        if ( w.GetType() == typeof( MainWindow ) )
                        {
                              ( (MainWindow)w ).CloseNotifyIcon();
                              break;
                        }

                  }
                  // Every other window is closed first; this window closes last, just before
                  // Shutdown.
                  foreach ( Window w in Application.Current.Windows )
                  {
                        if ( w != this )
                              w.Close();
                  }
                  this.Close();
                  Application.Current.Shutdown();

                  // restartThread is a foreground thread, since IsBackground is left false. It
                  // keeps the process alive after Shutdown long enough to wait 500 ms and start
                  // syririo.exe from Consts.currentDir.
                  Thread restartThread = new Thread(
                   delegate ()
                   {
                         // The half-second wait gives the closing process time to finish before
                         // the new instance starts.
                         Thread.Sleep( 500 );
                         // Consts.currentDir is joined directly to the file name, so it must end
                         // with a path separator.
                         string processName = Consts.currentDir + "syririo.exe";
                         System.Diagnostics.Process.Start( processName );
                   }
                   );
                  restartThread.Start();

            }

            /// <summary>
            /// Shows the serial port picker only while the serial port device upgrade, index 7, is
            /// selected, and refreshes its port list each time that type is chosen.
            /// </summary>
            private void cbDevSoftType_SelectionChanged ( object sender, SelectionChangedEventArgs e )
            {
                  int index = cbDevSoftType.SelectedIndex;
                  // Any other selection hides the picker and leaves its old items in place.
                  if ( index != 7 )
                  {
                        cbDevSerialType.Visibility = Visibility.Collapsed;
                        return;
                  }

                  cbDevSerialType.Visibility = Visibility.Visible;
                  // Fresh port snapshot taken each time index 7 is selected, so ports attached
                  // since the window opened appear.
                  string[] ports = SerialPort.GetPortNames();
                  cbDevSerialType.ItemsSource = ports;
            }
      }
}
