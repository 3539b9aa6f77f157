@echo off
rem App monitor, started hidden by App.StartMonitoringBatchFile and stopped by
rem App.StopMonitoringBatchFile. It starts ZENROVIK.exe again whenever it is no longer
rem running, unless App_Exit has left manual_exit.flag beside the exe (a chosen exit).
set "APPDIR=%~dp0"
set "APPEXE=ZENROVIK.exe"
set "EXITFLAG=%APPDIR%manual_exit.flag"

rem The program is running when the monitor starts, so a flag left by an earlier exit is stale.
if exist "%EXITFLAG%" del /f /q "%EXITFLAG%"

:loop
rem timeout refuses to run without a console; ping then gives the same pause.
timeout /t 10 /nobreak >nul 2>&1 || ping -n 11 127.0.0.1 >nul
tasklist /fi "imagename eq %APPEXE%" /nh 2>nul | find /i "%APPEXE%" >nul
if not errorlevel 1 goto loop
if exist "%EXITFLAG%" goto end
start "" /d "%APPDIR%" "%APPDIR%%APPEXE%"
goto loop

:end
exit /b 0
