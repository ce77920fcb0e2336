#!/usr/bin/env bash
# 启动替身服务（HIS、医保平台、国家医保中心），再启动示例宿主；宿主的命令从标准输入读
cd "$(dirname "$0")/.." || exit 1
export MONO_IOMAP=all
mono stubs/StandIn/bin/Debug/net48/StandIn.exe &
trap 'kill $!' EXIT
sleep 2
mono example/Host/bin/Debug/net48/Host.exe
